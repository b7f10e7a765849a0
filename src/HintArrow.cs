/*
 * Shows a hint arrow that points and bobs in one of four directions, fades in, then fades out and
 * hides itself. Show places and rotates the arrow, resets its alpha and TickCount, and starts a
 * yoyo tween. Update raises the alpha for the first 5 seconds and lowers it afterwards. Once the
 * arrow is fully transparent, Update deactivates the object and kills its tweens.
 */
using DG.Tweening;
using UnityEngine;

public class HintArrow : MonoBehaviour
{
    public tk2dSprite Arrow;
    public HintArrowDirection Direction;
    public float TickCount;

    // Use this for initialization
    void Start()
    {
       
    }
    
    // Update is called once per frame
    void Update()
    {
        // The alpha changes by frame time, so a full fade in either direction takes about 1 s. At
        // exactly 5 the alpha still falls.
        Arrow.color = (TickCount < 5) ? new Color(1, 1, 1, Mathf.Clamp(Arrow.color.a + Time.deltaTime, 0, 1)) :
                                        new Color(1, 1, 1, Mathf.Clamp(Arrow.color.a - Time.deltaTime, 0, 1));

        if (TickCount > 5)
        {
            // An exact zero is reached because the clamp pins the alpha at 0.
            if (Arrow.color.a == 0)
            {
                this.gameObject.SetActive(false);
                // Killing the tweens stops the remaining loops from moving the hidden arrow.
                DOTween.Kill(this.transform);
            }
        }
        
        TickCount += Time.deltaTime;
    }
    
    public void Show(HintArrowDirection _dir, Vector3 _position)
    {
        Direction = _dir;

        gameObject.transform.position = _position;

        this.gameObject.SetActive(true);

        Arrow.color = new Color(1, 1, 1, 0);

        TickCount = 0;

        // The previous bobbing tween is killed so a repeated Show does not stack a new movement on
        // top of the old one.
        DOTween.Kill(this.transform);

        switch (_dir)
        {
            case HintArrowDirection.Left: 
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                // Ten 1 s yoyo loops move the arrow 50 units out and back for about 10 s, which is
                // longer than the roughly 6 s it stays visible.
                this.transform.DOLocalMoveX(-50, 1.0f).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);
                break;

            case HintArrowDirection.Right:
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                this.transform.DOLocalMoveX(50, 1.0f).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);
                break;

            case HintArrowDirection.Up:
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
                this.transform.DOLocalMoveY(50, 1.0f).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);
                break;

            case HintArrowDirection.Down:
                this.transform.DOLocalMoveY(-50, 1.0f).SetRelative().SetLoops(10, LoopType.Yoyo).SetEase(Ease.InOutSine);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 270);
                break;
        }        
    }
}
