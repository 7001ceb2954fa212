/*
 * Defines target kinds and fruit kinds; each enum starts at zero, so simple and coconut are the
 * defaults.
 */
namespace KnifeHit
{
    public enum TargetType
    {
        simple = 0,
        boss,
        monster,
    }

    public enum FruitType
    {
        coconut = 0,
        fig,
        grapefruit,
        lemon,
        mango,
        orange,
        papaya,
        peach,
        pear,
        plum,
        pomegranate,
        strawberry,
        watermelon,
    }
}
