// Stands in for the maker's library Ixronex.Common, which cannot be had: a licence, which holds its code.
namespace Ixronex.Common.Licensing {
    /// <summary>
    /// A licence code as the user entered it.
    /// </summary>
    public class License {
        public License(string code) => Code = code;

        public string Code { get; }
    }
}
