using Microsoft.Xna.Framework;

namespace WaterComponentDemo
{
    /// <summary>
    /// 平行光源のデータ
    /// </summary>
    public struct Light
    {
        /// <summary>
        /// 光線の方向
        /// </summary>
        public Vector3 Direction;

        /// <summary>
        /// 拡散光の色
        /// </summary>
        public Vector4 DiffuseColor;

        /// <summary>
        /// 環境光の色
        /// </summary>
        public Vector4 AmbientColor;
    }
}
