/*
 * Pairs a name GUIText and a value GUIText with dark grey drop shadows. Start clones each text as
 * a child offset slightly right, down and in z. ChangeName and ChangeValue then write every new
 * string to both the text and its shadow. Start must run before either method, or the shadows are
 * still null.
 */
using UnityEngine;

public class Meter : MonoBehaviour
{
    public GUIText myName;
    public GUIText myValue;

    private GUIText nameOutline;
    private GUIText valueOutline;

    // Use this for initialization
    void Start()
    {
        // Instantiating the component clones its whole GameObject, so each shadow is a full copy
        // of its text.
        valueOutline = Instantiate(myValue) as GUIText;
        valueOutline.transform.parent = myValue.transform;
        valueOutline.transform.localPosition = new Vector3(0.002f, -0.002f, -0.005f);
        valueOutline.material.color = new Color(0.3f, 0.3f, 0.3f, 1f);

        nameOutline = Instantiate(myName) as GUIText;
        nameOutline.transform.parent = myName.transform;
        nameOutline.transform.localPosition = new Vector3(0.002f, -0.002f, -0.005f);
        nameOutline.material.color = new Color(0.3f, 0.3f, 0.3f, 1f);
    }

    public void ChangeName(string newValue)
    {
        myName.text = newValue;
        nameOutline.text = newValue;
    }

    public void ChangeValue(string newValue)
    {
        myValue.text = newValue;
        valueOutline.text = newValue;
    }

    public void ChangeDepth(float newDepth)
    {
        // Only z changes; the x and y of each text stay as they are.
        myName.transform.localPosition = new Vector3(myName.transform.localPosition.x, myName.transform.localPosition.y, newDepth);
        myValue.transform.localPosition = new Vector3(myValue.transform.localPosition.x, myValue.transform.localPosition.y, newDepth);

        // Shadows are children of their text, so they keep the local offset used in Start and stay
        // 0.005 nearer the camera than their text at any depth.
        nameOutline.transform.localPosition = new Vector3(nameOutline.transform.localPosition.x, nameOutline.transform.localPosition.y, -0.005f);
        valueOutline.transform.localPosition = new Vector3(valueOutline.transform.localPosition.x, valueOutline.transform.localPosition.y, -0.005f);
    }
}
