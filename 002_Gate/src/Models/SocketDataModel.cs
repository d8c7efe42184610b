/*
 * Carries an enroll number, TmpData text and an image path.
 */
namespace Gate.Models;
public class SocketDataModel
{
    public int EnrollNumber { get; set; }
    public string? TmpData { get; set; }
    public string? ImagePath { get; set; }
}
