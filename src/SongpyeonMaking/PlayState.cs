/*
 * Declares the same four ordered play steps, scoped to SongpyeonMaking.
 */
namespace SongpyeonMaking
{
    public enum PlayState
    {
        Step_1,
        Step_2,
        Step_3,
        Step_4
    }
}
