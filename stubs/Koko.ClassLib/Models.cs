// Stand-in for the answer types of the maker's client library (not served): only the members
// that the project's code uses.
namespace Koko.ClassLib;

public class ResponseModel
{
    public int Success { get; set; }
    public string? Message { get; set; }
    public object? Data { get; set; }
}

public class PagedResult<T>
{
    public List<T>? Results { get; set; }
}

/// <summary>A file sent with a multipart post; no caller fills one in.</summary>
public class PostFilesModel
{
}
