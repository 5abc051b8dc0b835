/*
 * Declares three game states; Start and Update do nothing.
 */
using UnityEngine;

public class SongpyeonEatingManaager : MonoBehaviour
{
    public enum GameState
    {
        Intro,
        Play,
        Result,
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
