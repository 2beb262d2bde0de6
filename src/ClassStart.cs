using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace XNAseries2
{
    /// <summary>
    /// Clase que muestra primero la imagen de inició y luego la imagen de la pantalla en juego.
    /// </summary>
    class ClassStart
    {
        // Referencia a Game1.
        private Game1 g;

        // Contador numérico
        int alpha = 0;

        // Texturas.
        public Texture2D stageTexture;
        /// <summary>
        /// Both stage images are drawn only in the second phase and released once it finishes.
        /// </summary>
        public Texture2D stageTexture2;

        // Variable que evita que las texturas se carguen por cada vuelta en el bucle principal.
        bool iniLoadFlag = false;

        /// <summary>
        /// The content manager argument is not kept; textures are loaded through Game1.content.
        /// </summary>
        public ClassStart(Game1 g, ContentManager content)
        {
            this.g = g;
      
        }


        /// <summary>
        /// Carga al principio la foto de la pantalla en juego(con huecos para escribir el nombre del jugador)
        /// y luego la foto del pirata.
        /// Cuando han aparecido del todo carga las demás texturas y efectos.
        /// </summary>
        public void ProcessKeyboard()
        {
            // Comprobamos que el juego está activo.
            if (!g.IsActive)
                return;

            // Si es la primera vuelta, inicializamos variables.
            if (Game1.initFlag)
            {
                // Cleared here so this set-up block runs once per phase; it is raised again when
                // the fade completes.
                Game1.initFlag = false;
                // The first phase loads the saved settings; the second plays the start sound and
                // loads the stage images.
                if (iniLoadFlag)
                {
                    // Sonido de inicio.
                    g.Sound("start");

                    // Imagen de la pantalla de comienzo y la de la pantalla en juego.
                    this.stageTexture = Game1.content.Load<Texture2D>("image/stage");
                    this.stageTexture2 = Game1.content.Load<Texture2D>("image/stage2");
                }
                // Carga los datos iniciales.
                else
                    g.id.LoadInitialData();

                // Reset del contador numérico alpha.
                alpha = 0;

                // Apaga bloom.
                g.bloom.Visible = false;
            }


            // Mientras esté almacenando el fichero de datos espera.
            if (!InitialData.stotageFlag)
                // La imagen de la pantalla en juego surge cada vez más intensa alpha=[0.......255].
                alpha += (255 - alpha) / 50 + 1;

            // Cuando alpha llega al máximo.
            if (alpha >= 255)
            {
                // Cuando acaba de cargar la imagen del pirata, pasa al menú principal.
                if (iniLoadFlag)
                {
                    // Enciende bloom.
                    g.bloom.Visible = true;

                    // Pone el menú principal.
                    Game1.menu = Menu.Main;
                }
                // Carga el resto de datos.
                else
                {
                    // Inicializa el audio.
                    g.audioEngine = new AudioEngine("sound.xgs");
                    // The wave bank and sound bank both need the audio engine created just above.
                    g.waveBank = new WaveBank(g.audioEngine, "Wave Bank.xwb");
                    g.soundBank = new SoundBank(g.audioEngine, "Sound Bank.xsb");

                    // Crea el objeto ClassMake.
                    g.classMake = new ClassMake(g, Game1.content);

                    // Carga los modelos del juego.
                    g.LoadModels();

                    // Pone el menú menú.
                    Game1.menu = Menu.Menu;
                    // MAP and WEB on the command line start here, once the loading is done: WEB as
                    // title entry 2 does (one player), MAP with the view and sky its Draw uses.
                    if (Game1.webFlag)
                    {
                        Game1.vsFlag = false;
                        Game1.menu = Menu.Main;
                        g.UpdateStage(0);
                    }
                    if (Game1.mapFlag)
                    {
                        Game1.menu = Menu.Map;
                        g.nowPlayer = g.pd[0];
                        g.sky = Game1.content.Load<Sky>("Content/sky1");
                    }

                    // Si el fichero de datos contiene la opción de estar en pantalla completa, pone pantalla completa.
                    if (g.id.screenMode)
                        g.ToggleFullScreen();

                    // Elimina la textura openTexture.
                    g.openTexture = null;
                }

                // Elimina las imagenes del comienzo de juego (la del pirata y la de la pantalla en modo juego).
                this.stageTexture = null;
                // Run after both phases so the stage images are dropped before the menu takes
                // over.
                this.stageTexture2 = null;
                
                // Pone la carga de datos a true.
                iniLoadFlag = true;

                // Pone initFlag a true.
                Game1.initFlag = true;
            }
        }

        /// <summary>
        /// Dibuja la pantalla inicial de juego.
        /// </summary>
        public void Draw()
        {
            // Comienza el dibujo de sprites.
            g.spBatch.Begin(SpriteBlendMode.AlphaBlend);

            // In the second phase stage2 fades in over stage; in the first phase openTexture fades
            // out.
            if (iniLoadFlag)
            {
                // Pinta la imagen del pirata.
            

                if (stageTexture != null)
                {
                    g.spBatch.Draw(stageTexture, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), Color.White);
                    // Alpha stays between 0 and 255 in this method, so the byte cast keeps its
                    // value.
                    g.spBatch.Draw(stageTexture2, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), new Color(255, 255, 255, (byte)alpha));

                    g.Font.Draw(g, g.stageTitle, FontStyle.String, Game1.preferredWindowWidth / 5, Game1.preferredWindowHeight / 2);
                }
            }
            else
            {
                // pinta la imagen de la pantalla en juego poco a poco.
                if (g.openTexture != null)
                    g.spBatch.Draw(g.openTexture, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), new Color(255, 255, 255, (byte)(255 - alpha)));
                
                // NOW LOADING appears only in the last steps of the first fade, just before the
                // audio, models and settings are loaded.
                if (alpha > 252)
                    g.Font.Draw(g, "NOW LOADING", FontStyle.String, Game1.preferredWindowWidth - 256, Game1.preferredWindowHeight - 64);
            }

            g.spBatch.End();

        }

    }
}
