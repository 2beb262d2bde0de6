using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace XNAseries2
{
#if WINDOWS || LINUX
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
			StringBuilder sb = new StringBuilder();
            using (Game1 game = new Game1())
            {
                foreach (var item in args)
                {
                    if (item == "MAP")
                    {
                        Game1.mapFlag = true;
                    }
                    if (item == "WEB")
                    {
                        Game1.webFlag = true;
                    }
                    Console.WriteLine(item);
                }

                game.Run();
            }

            // グラフィックボードの情報
            foreach (var adapter in Microsoft.Xna.Framework.Graphics.GraphicsAdapter.Adapters)
            {
                sb.AppendLine();
                var capability = adapter.GetCapabilities(Microsoft.Xna.Framework.Graphics.DeviceType.Hardware);
                sb.AppendLine("Description : " + adapter.Description.ToString());
                sb.AppendLine("MaxVertexShaderProfile : " + capability.MaxVertexShaderProfile.ToString());
                sb.AppendLine("MaxPixelShaderProfile : " + capability.MaxPixelShaderProfile.ToString());
                sb.AppendLine();
            }
			try
			{
                FileStream fs = new FileStream("html1.txt", FileMode.Open, FileAccess.Read);
                byte[] buf1 = new byte[fs.Length];
                fs.Read(buf1, 0, (int)fs.Length);
                fs.Close();
                fs = new FileStream("html2.txt", FileMode.Open, FileAccess.Read);
                byte[] buf2 = new byte[fs.Length];
                fs.Read(buf2, 0, (int)fs.Length);
                fs.Close();
                var enc = Encoding.GetEncoding("shift_jis");
                Byte[] strBuffer = enc.GetBytes(sb.ToString());
                var fsOut = new FileStream("send.html", FileMode.Create, FileAccess.Write);
                fsOut.Write(buf1, 0, buf1.Length);
                fsOut.Write(strBuffer, 0, strBuffer.Length);
                fsOut.Write(buf2, 0, buf2.Length);
                fsOut.Close();
            }
            catch (FileNotFoundException e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine("Base 64 string is null.");
                return;
            }
            catch (FormatException)
            {
                Console.WriteLine("Base 64 string length is not 4 or is not an even multiple of 4.");
                return;
            }
            string path = System.IO.Directory.GetCurrentDirectory();
            if (Game1.senddata == true)
            {
                System.Diagnostics.Process.Start(path + "/send.html");
            }
        }
    }
#endif
}
