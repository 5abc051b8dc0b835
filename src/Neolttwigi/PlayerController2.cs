using UnityEngine;

namespace Neolttwigi
{
    public class PlayerController2 : MonoBehaviour
    {
        public float jumpHeight = 1000f;
        public Animator animator;

        // Update is called once per frame
        void Update()
        {
            // НКЦфРЬНК ХАИІ ДЉИЃИщ СЁЧСИІ ЛчПы
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // The Animator must have a JumpHeight float and a JumpTrigger trigger.
                animator.SetFloat("JumpHeight", jumpHeight);
                animator.SetTrigger("JumpTrigger");
            }
        }

    }
}
