using UnityEngine;

namespace SongpyeonEating
{
    /// <summary>
    /// Has no behaviour yet; only the MonoBehaviour hooks are present and they are empty.
    /// </summary>
    public class ResultManager : MonoBehaviour
    {
        // Start is called once before the first execution of Update after the MonoBehaviour is created
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update()
        {
        
        }

    }
}
