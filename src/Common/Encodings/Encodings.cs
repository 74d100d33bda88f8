/*
 * Wraps .NET code-page encodings in one class for each code page, and each subclass only passes
 * its code-page number to BaseEncoding. The static constructor registers CodePagesEncodingProvider
 * before any instance is built. On .NET Core, Encoding.GetEncoding(1251) or (866) throws without
 * that registration. GetBytes and GetString then delegate to the encoding that the constructor
 * resolved.
 */
using System.Text;

namespace Common.Encodings
{
    /// <summary>
    /// A one-byte-per-character code page, over .NET's code-page encodings.
    /// </summary>
    public abstract class BaseEncoding
    {
        static BaseEncoding() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        readonly Encoding encoding;

        /// <summary>
        /// The encoding is resolved once, in the constructor, and reused for every conversion.
        /// </summary>
        protected BaseEncoding(int codePage) => encoding = Encoding.GetEncoding(codePage);

        /// <summary>
        /// A null string is encoded as empty text, which gives an empty byte array instead of an
        /// exception.
        /// </summary>
        public byte[] GetBytes(string s) => encoding.GetBytes(s ?? string.Empty);

        /// <summary>
        /// Index and count go straight to Encoding.GetString, so a range outside the array throws
        /// there.
        /// </summary>
        public string GetString(byte[] bytes, int index, int count) => encoding.GetString(bytes, index, count);
    }

    public class Windows1250Encoding : BaseEncoding { public Windows1250Encoding() : base(1250) { } }
    public class Windows1251Encoding : BaseEncoding { public Windows1251Encoding() : base(1251) { } }
    public class Windows1252Encoding : BaseEncoding { public Windows1252Encoding() : base(1252) { } }
    public class Windows1253Encoding : BaseEncoding { public Windows1253Encoding() : base(1253) { } }
    public class Windows1254Encoding : BaseEncoding { public Windows1254Encoding() : base(1254) { } }
    public class Windows1255Encoding : BaseEncoding { public Windows1255Encoding() : base(1255) { } }
    public class Windows1256Encoding : BaseEncoding { public Windows1256Encoding() : base(1256) { } }
    public class Windows1257Encoding : BaseEncoding { public Windows1257Encoding() : base(1257) { } }
    public class Windows1258Encoding : BaseEncoding { public Windows1258Encoding() : base(1258) { } }
    public class Windows874Encoding : BaseEncoding { public Windows874Encoding() : base(874) { } }
    public class CP866Encoding : BaseEncoding { public CP866Encoding() : base(866) { } }
}
