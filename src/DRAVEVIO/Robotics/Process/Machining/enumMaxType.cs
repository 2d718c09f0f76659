namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// How the export limits the size of a module, stored as a number in the export settings and
    /// in the order of the export settings list: by line count, or by file size in KB.
    /// </summary>
    public enum enumMaxType
    {
        MAXLINE = 0,

        MAXSIZE = 1
    }
}
