/*
 * Settings saved through ConfigrationHelper: a language code (en or ar) and the API URL.
 */
namespace Gate.Models;
public class AppConfig
{
    public string? Langauge { get; set; }
    public string? ApiUrl { get; set; }
}
