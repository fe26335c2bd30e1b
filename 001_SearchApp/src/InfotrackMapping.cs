/*
 * Holds a token, a mapping ID and a URL as settable strings.
 */
namespace SearchApp
{
    public class InfotrackMapping
    {
        public string Token { get; set; }
        public string MappingId { get; set; }
        public string Url { get; set; }
    }
}
