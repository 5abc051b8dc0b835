using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Weeding
{
  /// <summary>
  /// Player character for the weeding game. It moves with the arrow keys or WASD, plays a cutting
  /// animation on Space and tracks the weeds it is touching.
  /// </summary>
  public class GameCharacter : MonoBehaviour
  {
    public float moveSpeed = 500f; // 캐릭터 이동 속도
    public Animator animator; // 캐릭터 애니메이터

    private RectTransform characterRect; // 캐릭터의 RectTransform
    private Vector2 characterStartPosition; // 캐릭터의 초기 위치
    private bool isAnimating = false; // 애니메이션 재생 중인지 확인

    private List<GameObject> currentWeeds = new List<GameObject>();


    void Awake()
    {
      // RectTransform 컴포넌트 가져오기
      characterRect = GetComponent<RectTransform>();

      // 초기 위치 저장
      characterStartPosition = characterRect.anchoredPosition;

      // Animator 가져오기
      animator = GetComponent<Animator>();
    }

    void Update()
    {
      // 캐릭터 이동 처리
      HandleMovement();
      // 캐릭터 애니메이션 처리
      HandleAnimation();
    }

    void HandleMovement()
    {
      // 캐릭터 이동 처리 (입력에 따라 이동)
      if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
      {
        characterRect.anchoredPosition += Vector2.left * Time.deltaTime * moveSpeed;
        // X is clamped to plus or minus half the screen width in anchored units. For example, on a
        // 1920-wide screen the range is -960 to 960.
        characterRect.anchoredPosition = new Vector2(Mathf.Max(-Screen.width / 2, characterRect.anchoredPosition.x), characterRect.anchoredPosition.y);
      }
      if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
      {
        characterRect.anchoredPosition += Vector2.right * Time.deltaTime * moveSpeed;
        characterRect.anchoredPosition = new Vector2(Mathf.Min(Screen.width / 2, characterRect.anchoredPosition.x), characterRect.anchoredPosition.y);
      }
      if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
      {
        characterRect.anchoredPosition += Vector2.up * Time.deltaTime * moveSpeed;
        // Y is kept between -350 and -70. The up move clamps the top limit and the down move
        // clamps the bottom limit.
        characterRect.anchoredPosition = new Vector2(characterRect.anchoredPosition.x, Mathf.Min(-70, characterRect.anchoredPosition.y));
      }
      if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
      {
        characterRect.anchoredPosition += Vector2.down * Time.deltaTime * moveSpeed;
        characterRect.anchoredPosition = new Vector2(characterRect.anchoredPosition.x, Mathf.Max(-350, characterRect.anchoredPosition.y));
      }
    }

    void HandleAnimation()
    {
      // 스페이스바를 한 번만 눌렀을 때 애니메이션 처리
      if (Input.GetKeyDown(KeyCode.Space) && !isAnimating)
      {
        StartCoroutine(PlayWeedingAnimation());
      }
    }

    public void ResetPosition()
    {
      // 캐릭터 위치와 애니메이션을 초기화
      characterRect.anchoredPosition = characterStartPosition;
      // Rebind resets the animator to its default pose before it is disabled, so the character
      // shows its idle frame.
      animator.Rebind();
      animator.enabled = false;
    }


    IEnumerator PlayWeedingAnimation()
    {
      isAnimating = true;

      animator.enabled = true;

      // 'PlayAni' 애니메이션 처음부터 재생
      animator.Play("PlayAni", -1, 0);
      // 베는 동작이 시작될 때 닿아 있는 잡초를 벤다
      OnCuttingWeed();

      // 애니메이션 재생이 완료될 때까지 대기
      yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);

      // 애니메이션 비활성화
      animator.enabled = false;

      isAnimating = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
      // A weed is added only once, even if its trigger fires again.
      if (other.CompareTag("Weed") && !currentWeeds.Contains(other.gameObject))
      {
        currentWeeds.Add(other.gameObject);
      }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
      if (other.CompareTag("Weed"))
      {
        currentWeeds.Remove(other.gameObject);
      }
    }

    // 캐릭터가 잡초 위에 없을 경우 false. other 콜라이더에 닿아 있을 경우 true
    public bool OnCuttingWeed()
    {
      if (currentWeeds.Count > 0)
      {
        // The list is iterated over a copy, because the handler may destroy or move the weed,
        // which would raise trigger exits during the loop.
        foreach (GameObject currentWeed in currentWeeds.ToList())
        {
          GameManaager.instance.playPanel.OnCuttingWeed(currentWeed);
        }
        // All touched weeds are handled in one call. The list is then emptied, so each weed is
        // counted once per cut.
        currentWeeds.Clear();

        return true;
      }

      return false;
    }

    public void SetMoveable(bool canMove)
    {
      // Disabling the component stops Update, so both movement and the Space input stop.
      this.enabled = canMove;

      if (canMove == false)
      {
        // 이동을 비활성화할 때 Rigidbody2D의 선형 속도를 0으로 설정하여 정지시킵니다.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
      }
    }
  }
}
