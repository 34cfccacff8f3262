using System;
using System.Text;

/// <summary>
/// An exception written for a message box: its kind and message, then where it was thrown (the
/// first frames of its stack), then the same for its inner exceptions.
/// </summary>
public class ExceptionParser
{
    const int maxFrames = 5;

    readonly Exception exception;

    public ExceptionParser(Exception e)
    {
        exception = e;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        for (Exception e = exception; null != e; e = e.InnerException)
        {
            if (0 < sb.Length)
                sb.AppendLine().Append("<- ");
            sb.Append(e.GetType().Name).Append(": ").Append(e.Message);

            if (string.IsNullOrEmpty(e.StackTrace))
                continue;

            string[] frames = e.StackTrace.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < frames.Length && i < maxFrames; ++i)
                sb.AppendLine().Append(frames[i].Trim());
        }
        return sb.ToString();
    }
}
