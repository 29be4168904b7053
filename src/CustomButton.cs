/*
 * Blinks the button's Image between two colors and moves an icon down while the button is held and
 * back up on release. Update runs the blink timer that startFlash starts and resetFlash stops. The
 * pointer handlers share the pressed flag: onDown sets it, onExit and onEnter raise or lower the
 * icon only while it is set, and onUp clears it and fires the click callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class CustomButton : MonoBehaviour 
{
    public GameObject icon;
    public UnityEvent onClickCallback;
    public UnityEvent onDownCallback;

    private bool pressed = false;

    /// <summary>
    /// Seconds left until the next color swap. It counts down in Update only while flashing.
    /// </summary>
    private float flashTime = 0;
    private bool flashing = false;
    private float flashInterval = 10;

    public Color defaultColor = Color.white;
    public Color flashColor = Color.red;

    void Update()
    {
        if (flashing)
        {
            flashTime -= Time.deltaTime;

            if (flashTime <= 0)
            {
                // Refilling from flashInterval makes each color last one interval. Any color other
                // than defaultColor counts as flashed, so the next swap goes back to defaultColor.
                flashTime = flashInterval;
                
                if (GetComponent<Image> ().color == defaultColor)
                {
                    GetComponent<Image> ().color = flashColor;
                }
                else
                {
                    GetComponent<Image> ().color = defaultColor;
                }
            }
        }
    }

    public bool isFlashing()
    {
        return flashing;
    }

    public void startFlash(float interval)
    {
        // A repeated call while flashing is ignored and keeps the old interval, so call resetFlash
        // first to change it.
        if (flashing)
        {
            return;
        }

        flashing = true;
        flashInterval = interval;
        // Zero makes the first swap happen on the next Update rather than after a full interval.
        flashTime = 0;
    }

    public void resetFlash()
    {
        GetComponent<Image>().color = defaultColor;
        flashing = false;
    }

    public void reactButtonDown()
    {
        // Keeps the icon's x, sets y to -6 and z to 0. reactButtonUp puts y back at 3.
        icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, -6f, 0f);
    }

    public void reactButtonUp()
    {
        icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, 3f, 0f);
    }

    public void onDown()
    {
        // Every pointer handler does nothing while the Button is not interactable.
        if (!this.GetComponent<Button>().IsInteractable())
        {
            return;
        }

        pressed = true;

        this.reactButtonDown();

        if (this.onDownCallback != null)
        {
            onDownCallback.Invoke();
        }
    }

    public void onExit()
    {
        if (!this.GetComponent<Button>().IsInteractable())
        {
            return;
        }

        // Dragging out of a held button lifts the icon but leaves pressed set, so onEnter can
        // lower it again.
        if (pressed)
        {
            this.reactButtonUp();
        }
    }

    public void onEnter()
    {
        if (!this.GetComponent<Button>().IsInteractable())
        {
            return;
        }

        if (pressed)
        {
            this.reactButtonDown();
        }
    }

    public void onUp()
    {
        if (!this.GetComponent<Button>().IsInteractable())
        {
            return;
        }

        pressed = false;

        this.reactButtonUp();

        if (this.onClickCallback != null)
        {
            onClickCallback.Invoke();
        }
    }
}
