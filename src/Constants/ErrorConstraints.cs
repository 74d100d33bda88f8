namespace PrinterService.Constants
{
    /// <summary>
    /// Texts of the length checks on entered strings.
    /// </summary>
    public static class ErrorConstraints
    {
        public const string MaxLengthMessageInsertedString = "The length must be at most";
        public const string MinLengthMessageInsertedString = "The length must be at least";
    }
}
