// Stand-in for the UniClipboard plugin, written from what src/ calls: not the plugin's code.
// There is no device clipboard here: the text set is kept in the process.
public static class UniClipboard
{
    private static string text = string.Empty;

    public static void SetText(string value)
    {
        text = value;
    }
}
