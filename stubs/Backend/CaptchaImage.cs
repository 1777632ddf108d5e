// Stand-in for the app's backend: draws a captcha's digits (a 3x5 pixel font, scaled) as a PNG.
namespace Backend
{
    public static class CaptchaImage
    {
        // Each digit: 5 rows of 3 bits, the top row first.
        private static readonly int[][] Font =
        {
            new[] { 7, 5, 5, 5, 7 }, new[] { 2, 6, 2, 2, 7 }, new[] { 7, 1, 7, 4, 7 }, new[] { 7, 1, 7, 1, 7 },
            new[] { 5, 5, 7, 1, 1 }, new[] { 7, 4, 7, 1, 7 }, new[] { 7, 4, 7, 5, 7 }, new[] { 7, 1, 1, 1, 1 },
            new[] { 7, 5, 7, 5, 7 }, new[] { 7, 5, 7, 1, 7 }
        };

        private const int Scale = 6;

        public static byte[] Draw(string digits)
        {
            int width = (digits.Length * 4 + 1) * Scale;
            int height = 7 * Scale;
            return PngImage.Encode(width, height, (x, y) =>
            {
                int cx = x / Scale - 1, cy = y / Scale - 1;
                int index = cx / 4, col = cx % 4;
                if (cx < 0 || cy < 0 || cy > 4 || index >= digits.Length || col > 2)
                {
                    return 0xF0F0F0;
                }
                int row = Font[digits[index] - '0'][cy];
                return (row & (4 >> col)) != 0 ? 0x202060 : 0xF0F0F0;
            });
        }
    }
}
