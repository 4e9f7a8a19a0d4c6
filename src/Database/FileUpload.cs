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
            using (FileStream f = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BufferedStream b = new BufferedStream(f))
            {
                byte[] Bytes = new byte[b.Length];
                // A read may return fewer bytes than asked for, so it repeats until the end.
                int offset = 0, count;
                while (offset < Bytes.Length && (count = b.Read(Bytes, offset, Bytes.Length - offset)) > 0)
                    offset += count;

                return Bytes;
            }
        }
    }
}
