/*
 * Shows the truck's speed as a paused sprite frame and slides up into view or down out of it.
 */
using UnityEngine;

public class Speedmeter : MonoBehaviour {

    Truck truck;
    PackedSprite sprite;
    Vector3 posShow;
    Vector3 posHide;

    public LevelModel.TruckTypes truckType;
	

    void Awake() 
    {
        // Only a speedometer whose truckType matches the chosen truck survives; the others are
        // destroyed.
        if ( truckType != LevelModel.Instance.truckType )
        {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () 
    {
        truck = FindObjectOfType(typeof(Truck)) as Truck;
        sprite = GetComponent<PackedSprite>();
        posShow = transform.position;
        posHide = transform.position;
        // The hidden position is 5 units below the shown one, and the zero-second MoveTo jumps
        // there at once.
        posHide.y -= 5f;
        renderer.enabled = false;
        iTween.MoveTo(gameObject, posHide, 0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        float normalSpeed = truck.rigidbody.velocity.magnitude / truck.topSpeed;
        // Speed over topSpeed is scaled to frames 0 to 25; for example, 12 of 30 gives 0.4 and
        // frame 10, and speeds above topSpeed give frames past 25.
        int s = (int)Mathf.Round(normalSpeed * 25);
        sprite.PlayAnim(0, s);
        sprite.PauseAnim();
	}

    public void Show()
    {
        iTween.MoveTo(gameObject, posShow, 1);
    }

    public void Hide()
    {
        iTween.MoveTo(gameObject, posHide, 1);
    }

}
