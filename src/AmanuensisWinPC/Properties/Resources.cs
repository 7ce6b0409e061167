/*
 * Each property builds a new blank 16×16 bitmap on every read, so repeated reads never share one
 * image.
 */
namespace AmanuensisWinPC.Properties
{
    /// <summary>
    /// The button images, blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap arrow_back_16xLG => new Bitmap(16, 16);
        internal static Bitmap arrow_Forward_16xLG => new Bitmap(16, 16);
        internal static Bitmap StatusAnnotations_Help_and_inconclusive_16xLG_color => new Bitmap(16, 16);
    }
}
