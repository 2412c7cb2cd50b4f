/*
 * Animates a UI Image as a looping six-frame background that advances one frame every
 * playAnimSpeed milliseconds. Start runs an async loop that calls PlayBackAnim once per step. Each
 * call swaps in the next sprite only when the image shows the expected frame, so the image must
 * start on frame1. NetworkManagerUI switches the loop through playAnim.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundVisual : MonoBehaviour
{
    [SerializeField] private Image spriteRenderer;
    [SerializeField] private Sprite frame1;
    [SerializeField] private Sprite frame2;
    [SerializeField] private Sprite frame3;
    [SerializeField] private Sprite frame4;
    [SerializeField] private Sprite frame5;
    public int playAnimSpeed = 500;
    [SerializeField] private Sprite frame6;
    public bool playAnim = true;
    [SerializeField] private MenuBehaviourScript menuBehaviourScript;
    [SerializeField] private NetworkManagerUI NetworkManagerUI;
    async void Start()
    {
        while (playAnim)
        {
            // playAnim is only checked once per full cycle, so clearing it stops the loop after
            // the current cycle; at 500 ms a cycle lasts 3 seconds.
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame1, frame2);
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame2, frame3);
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame3, frame4);
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame4, frame5);
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame5, frame6);
            await Task.Delay(playAnimSpeed);
            PlayBackAnim(frame6, frame1);
        }
    }
    void PlayBackAnim(Sprite shownFrame, Sprite nextFrame)
    {
        // If the image shows any sprite other than shownFrame, nothing changes, and the animation
        // stays on that sprite.
        if(spriteRenderer.sprite == shownFrame)
        {
            spriteRenderer.sprite= nextFrame;
        }
    }
}
