/*
 * Named numeric codes for the two kinds of data that can be cleared: user data and fingerprint
 * templates.
 */
namespace FingerPrint
{
    public enum ClearFlag
    {
        UserData = 5,
        FingerPrintTemplate = 2
    }
}
