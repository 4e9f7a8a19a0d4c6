using System.IO;

namespace caldeLor.Database
{
    public class FileUpload
    {
        public FileUpload()
        {
        }

        /// <summary>
        /// Returns an array sized to the file's length; both streams are closed before the method
        /// returns.
        /// </summary>
        public byte[] Upload(string path)
        {
            using (FileStream f = File.Open(path, FileMode.Open))
            using (BufferedStream b = new BufferedStream(f))
            {
                byte[] Bytes = new byte[b.Length];
                b.Read(Bytes, 0, (int)Bytes.Length);

                return Bytes;
            }
        }
    }
}
