/*
 * Checks the MySQL adapter against a live server named by an environment variable. It also checks
 * FileDB and FileUpload conversions between files, byte arrays and images in a temporary folder
 * made for each test instance, including the empty, null and exception results on bad input.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using caldeLor.Database;
using Xunit;

namespace caldeLor.Tests
{
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, created in
        /// the constructor and deleted recursively in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DatabaseTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string PngFile()
        {
            string path = Path.Combine(folder, "image.png");
            using (Bitmap bitmap = new Bitmap(5, 3))
            {
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void MySQLAdapterUpdatesAndReturnsNewKeys()
        {
            // Without a connection string, the test fails with this guidance rather than a
            // connection error.
            string connection = Environment.GetEnvironmentVariable("CALDELOR_MYSQL");
            Assert.False(string.IsNullOrEmpty(connection),
                "CALDELOR_MYSQL is not set: run the tests through tests/run, or set it to a MySQL connection string.");
            MySQLAdapter adapter = new MySQLAdapter(connection);

            // Dropping and recreating the table gives a fresh AUTO_INCREMENT counter and no rows
            // left from earlier runs.
            adapter.Update("DROP TABLE IF EXISTS adapter_test");
            adapter.Update("CREATE TABLE adapter_test (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20))");
            // InsertReturnKey yields the generated id, so two inserts must give increasing keys.
            long first = adapter.InsertReturnKey("INSERT INTO adapter_test (name) VALUES ('one')");
            long second = adapter.InsertReturnKey("INSERT INTO adapter_test (name) VALUES ('two')");

            Assert.True(first > 0);
            Assert.True(second > first);
            // Update returns the number of affected rows: 2 for both ids, and 0 for the delete
            // that matches nothing.
            Assert.Equal(2, adapter.Update("UPDATE adapter_test SET name = 'new' WHERE id IN (" + first + ", " + second + ")"));
            Assert.Equal(0, adapter.Update("DELETE FROM adapter_test WHERE id > " + second));

            // An adapter made without arguments works once ConnectionString is set.
            MySQLAdapter later = new MySQLAdapter();
            later.ConnectionString = connection;
            Assert.True(later.InsertReturnKey("INSERT INTO adapter_test (name) VALUES ('three')") > second);
        }

        [Fact]
        public void FileDBTurnsFilesAndImagesIntoBytesAndBack()
        {
            byte[] bytes = FileDB.FileToByte(PngFile());
            // The extension matches with or without the dot and in any case.
            Image upper = (Image)FileDB.ByteToObject(bytes, ".PNG");
            Image lower = (Image)FileDB.ByteToObject(bytes, "png");
            Assert.Equal(new Size(5, 3), upper.Size);
            Assert.Equal(new Size(5, 3), lower.Size);

            // FileToByte also accepts an Image, and the round trip keeps the 5x3 size.
            Image again = (Image)FileDB.ByteToObject(FileDB.FileToByte(upper), "png");
            Assert.Equal(new Size(5, 3), again.Size);

            string existing = Path.Combine(folder, "existing.txt");
            File.WriteAllText(existing, "0123456789");
            // Writing 3 bytes over a 10-character file must leave only "ABC", with no tail of the
            // old content.
            Assert.True(FileDB.ByteToFile(Encoding.ASCII.GetBytes("ABC"), existing));
            Assert.Equal("ABC", File.ReadAllText(existing));

            string created = Path.Combine(folder, "new.txt");
            Assert.True(FileDB.ByteToFile(Encoding.ASCII.GetBytes("XYZ"), created));
            Assert.Equal("XYZ", File.ReadAllText(created));
        }

        [Fact]
        public void FileUploadReturnsTheFileBytes()
        {
            string path = PngFile();
            Assert.Equal(File.ReadAllBytes(path), new FileUpload().Upload(path));
            // Another reader that shares only reading does not stop it.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The open stream lets others only read, so both calls must open the file for
                // reading alone.
                Assert.Equal(File.ReadAllBytes(path), new FileUpload().Upload(path));
                Assert.Equal(File.ReadAllBytes(path), FileDB.FileToByte(path));
            }
        }

        [Fact]
        public void FileDBErrorPaths()
        {
            // A missing file yields an empty array rather than an exception.
            Assert.Empty(FileDB.FileToByte(Path.Combine(folder, "missing.png")));
            Assert.Null(FileDB.ByteToObject(new byte[] { 1, 2, 3 }, "txt"));
            // Non-image bytes under an image extension throw exactly Exception with the message
            // "Invalid file". An extension that is not an image, like "txt", yields null instead.
            Exception e = Assert.Throws<Exception>(() => FileDB.ByteToObject(Encoding.ASCII.GetBytes("not an image"), "png"));
            Assert.Equal("Invalid file", e.Message);
        }
    }
}
