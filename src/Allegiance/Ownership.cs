/*
 * Side an object belongs to; PLAYER, as value 0, is the default.
 */
namespace Allegiance
{
    public enum Ownership
    {
        PLAYER,
        ENEMY,
        NONE
    }
}
