/*
 * Drives one weed sprite, shown through a UI Image, from its appearance to its removal.
 * StartLifeCycle must be called first: it caches the Image, picks a sprite, shrinks the weed and
 * starts LifeCycle. LifeCycle fades the weed in over about one second, restores full size, waits a
 * random 2 to 5 seconds, then runs Die without a cut. OnCut disables the collider, stops that
 * timeline and runs Die with the cut sprite, drifting the weed away as it fades. Both paths end by
 * destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Weed
{
  public class Weed : MonoBehaviour
  {
    private enum WeedState { Spawning, Growing, Living, Dying };
    private Vector3 initialScale = new Vector3(0.2f, 0.2f, 0.2f);

    public List<Sprite> weedSpriteList; // 잡초 이미지

    private Image image;

    private float growthDuration = 5f;
    private float fadeOutDuration = 1f;
    private Vector3 targetScale;

    private float lifeDuration; // 지속시간 

    private void Start()
    {
    }

    public void StartLifeCycle()
    {
      image = GetComponent<Image>();

      // Random.Range with int arguments excludes its upper bound. With five sprites the pick is
      // therefore index 0 to 3, so the last sprite, which Die uses as the cut image, is never
      // chosen here.
      image.sprite = weedSpriteList[Random.Range(0, weedSpriteList.Count - 1)];
      image.SetNativeSize();

      transform.localScale = initialScale;

      image.color = new Color(0, 1, 0, 0);

      targetScale = new Vector3(1, 1, 1);

      // 지속시간은 2~5초 사이로 랜덤으로 부여
      lifeDuration = Random.Range(2f, 5f);

      StartCoroutine(LifeCycle());
    }

    // 잡초 생명주기 코루틴 함수
    IEnumerator LifeCycle()
    {
      // 천천히 자라남
      // 1초간 불투명도 0 -> 1, 이후 크기 1배
      float elapsedTime = 0f;
      while (elapsedTime < 1f)
      {
        elapsedTime += Time.deltaTime;
        float alpha = Mathf.Lerp(0, 1, elapsedTime);
        image.color = new Color(1, 1, 1, alpha);
        yield return null;
      }
      image.color = Color.white;
      transform.localScale = Vector3.one;


      // lifeDuration 동안 대기
      yield return new WaitForSeconds(lifeDuration);
      StartCoroutine(Die(false));
    }

    IEnumerator Die(bool isCut)
    {
      // 만약 베추에 죽으는 경우
      float elapsedTime = 0f;
      var cutImage = weedSpriteList[weedSpriteList.Count - 1];

      while (elapsedTime < fadeOutDuration)
      {
        elapsedTime += Time.deltaTime;
        float alpha = Mathf.Lerp(1, 0, elapsedTime / fadeOutDuration);

        image.color = new Color(1, 1, 1, alpha);
        if (isCut)
        {
          image.sprite = cutImage;
          image.SetNativeSize();
          transform.position += new Vector3(50f, 80f) * Time.deltaTime;
        }

        yield return null;
      }

      Destroy(this.gameObject);
    }


    // 죽을 때 이미지 및 이동
    public void OnCut()
    {
      GetComponent<BoxCollider2D>().enabled = false;

      StopAllCoroutines();

      StartCoroutine(Die(true));
    }


    // Update is called once per frame
    void Update()
    {

    }

  }
}
