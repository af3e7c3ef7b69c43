/*
 * Sets the name and value of a score row and shows or hides its background line.
 */
using UnityEngine;

public class ScoreMeter : MonoBehaviour
{
    public SpriteText myName;
    public SpriteText myValue;
    public PackedSprite myBackground;

    public void SetUseLine(bool useBackround)
    {
        // Alpha 1 shows the background and 0 hides it; the tint stays white.
        myBackground.Color = new Color(1f, 1f, 1f, useBackround ? 1f : 0f);
    }

    public void ChangeName(string newValue)
    {
        myName.Text = newValue;
    }

    public void ChangeValue(string newValue)
    {
        myValue.Text = newValue;
    }
}
