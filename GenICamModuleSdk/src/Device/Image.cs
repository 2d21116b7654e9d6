namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// One frame as the camera delivered it, copied out of the SDK's buffer.
    /// </summary>
    public class Image
    {
        public Image(byte[] data, int width, int height)
        {
            Data = data;
            Width = width;
            Height = height;
        }

        public byte[] Data { get; }

        public int Width { get; }

        public int Height { get; }
    }
}
