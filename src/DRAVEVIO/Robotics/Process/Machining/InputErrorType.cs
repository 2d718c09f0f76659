namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// The result of checking a typed name; RASyntaxChecker turns each value other than OK into
    /// its message.
    /// </summary>
    public enum InputErrorType
    {
        OK,

        EmptyString,

        EmptyModuleName,

        InvalidCharacter1,

        InvalidCharecter2,

        FormatError,

        LengthTooLong,

        InvalidRapidName,

        UnknownError
    }
}
