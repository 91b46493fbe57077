// Stand-in for ErrorDetails of the maker's separate Core library, which can't be had here: it holds
// only the Message that FormError shows.
namespace Core;

public class ErrorDetails
{
    public string? Message { get; set; }
}
