/*
 * Renders a URL as a QR bitmap with QRCoder at quartile error correction and 10 pixels per module;
 * the returned Bitmap is not disposed here.
 */
using QRCoder;

namespace ButtonBoxWeb.Commons
{
    public static class CreateQrCode
    {
        public static Bitmap GenerateQr(string url)
        {
            using QRCodeGenerator generator = new();
            using QRCodeData data = generator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q);
            using QRCode code = new(data);
            return code.GetGraphic(10);
        }
    }
}
