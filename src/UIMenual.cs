/*
 * Picks the manual image by platform: WebGL builds show web_sprites, every other platform
 * pc_sprites, on this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenual : MonoBehaviour
{
    public Sprite pc_sprites;
    public Sprite web_sprites;

    void Start()
    {
        Image menual = GetComponent<Image>();
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            menual.sprite = web_sprites;
        }
        else
        {
            menual.sprite = pc_sprites;
        }
    }
}
