namespace Newtonsoft.Json.Converters
{
    /// <summary>
    /// Specifies how dates are treated when converting between string and <see cref="System.DateTime"/>.
    /// </summary>
    public enum JsonDateTimeSerializationMode
    {
        /// <summary>
        /// Treat as local time.
        /// </summary>
        Local = 0,

        /// <summary>
        /// Treat as UTC.
        /// </summary>
        Utc = 1,

        /// <summary>
        /// Treat as unspecified time.
        /// </summary>
        Unspecified = 2,

        /// <summary>
        /// Preserve the time zone kind.
        /// </summary>
        RoundtripKind = 3
    }
}
