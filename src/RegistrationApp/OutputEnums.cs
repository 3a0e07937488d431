/*
 * Output size choices, either the same as the source or custom, and export targets numbered 0 to
 * 6.
 */
namespace RegistrationApp {
    public enum OutputSizeMode : int {
        SameAsSource = 0,
        Custom = 1,
    }
    public enum ExportFormat : int {
        ToWord = 0,
        ToExcel = 1,
        ToPdf = 2,
        ToXML = 3,
        ToHTML = 4,
        ToImage = 5,
        ToText = 6,
    }
}
