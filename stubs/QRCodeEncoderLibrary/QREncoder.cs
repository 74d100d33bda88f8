// Stand-in for the third-party QR encoder library whose source is not in this repository:
// only the members the library calls, handing the encoding on to the QRCoder package.
using System.Drawing;
using QRCoder;

namespace QRCodeEncoderLibrary
{
    /// <summary>
    /// Encodes a text into a QR module matrix (true = dark module).
    /// </summary>
    public class QREncoder
    {
        public bool[,] Encode(string text)
        {
            using var generator = new QRCodeGenerator();
            var matrix = generator.CreateQrCode(text ?? string.Empty, QRCodeGenerator.ECCLevel.M).ModuleMatrix;
            var modules = new bool[matrix.Count, matrix.Count];
            for (int row = 0; row < matrix.Count; row++)
                for (int col = 0; col < matrix.Count; col++)
                    modules[row, col] = matrix[row][col];
            return modules;
        }
    }

    /// <summary>
    /// Draws a QR module matrix as a black-on-white bitmap.
    /// </summary>
    public class QRSaveBitmapImage
    {
        const int ModuleSize = 4;
        readonly bool[,] modules;

        public QRSaveBitmapImage(bool[,] matrix) => modules = matrix;

        public Bitmap CreateQRCodeBitmap()
        {
            int size = modules.GetLength(0);
            var bitmap = new Bitmap(size * ModuleSize, size * ModuleSize);
            using var graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            for (int row = 0; row < size; row++)
                for (int col = 0; col < size; col++)
                    if (modules[row, col]) graphics.FillRectangle(Brushes.Black, col * ModuleSize, row * ModuleSize, ModuleSize, ModuleSize);
            return bitmap;
        }
    }
}
