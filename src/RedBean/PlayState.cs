/*
 * Declares four ordered play steps, Step_1 to Step_4, for RedBean.
 */
namespace RedBean
{
    public enum PlayState
    {
        Step_1,
        Step_2,
        Step_3,
        Step_4
    }
}
