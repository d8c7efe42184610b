/*
 * The two POS deport kinds, numbered 0 and 1 by default.
 */
namespace Api.Models.Linking
{
    public enum PosDeportKind
    {
        Subscription, Money
    }
}
