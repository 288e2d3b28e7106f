/*
 * Word-processing exception delegate, and an alignment enum with explicit values from Left 0 to
 * Justify 3.
 */
namespace CALDARIX.Helpers.Interop
{
    public delegate void ExceptionOnWordProcessing(MSWordWriter sender, ExceptionEventArgs e);

    public enum TextAlignmentForMSOffice
    {
        Right = 2,
        Left = 0,
        Center = 1,
        Justify = 3
    }
}
