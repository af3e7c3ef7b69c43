/*
 * Trigger rolls a random chance to play the cargo animation, at most once and under a cooldown
 * measured in real time. DropCargo makes its own roll and, on success, spawns numOfItemsToDrop
 * copies of one randomly chosen drop prefab at random points around the drop holder, one every
 * 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class DropContainer :MonoBehaviour
{
	
	public int numOfItemsToDrop;
	public GameObject dropHolder;
	public Animation cargoAnimation;
	public float cooldownTime = 20;
	public GameObject dropType1;
	public GameObject dropType2;
	
	private float counter = 0;
	private bool hasBeenUsed = false;
	
	public void Trigger()
	{
		if(Time.realtimeSinceStartup < counter || hasBeenUsed)
			return;
		// The cooldown starts before the roll, so a failed roll still blocks another try for
		// cooldownTime seconds.
		counter = Time.realtimeSinceStartup + cooldownTime;
		
		int res = Random.Range(0,5);
		// Random.Range with ints excludes its upper bound, so res is 0 to 4 and 0 to 3 pass, a 4
		// in 5 chance.
		bool useCargo = res <= 3;
		Debug.Log("Trigger: " + res + " - use: " + useCargo);
		if(useCargo)
		{
			hasBeenUsed = true;
			cargoAnimation.Play();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
			Trigger();
	}
	
	public void DropCargo()
	{
		StartCoroutine(DroppingCargo());
	
	}	
	
	
    IEnumerator DroppingCargo() {
		
		int rndUse = Random.Range(0,5);
		bool useCargo = rndUse <= 3;
		Debug.Log("Trigger: " + rndUse + " - use: " + useCargo);
		
		if(useCargo)
		{
			int rndType = Random.Range(0,2);
			
			GameObject dropItem = rndType == 1 ? dropType1 : dropType2;
			int count = 0;
			while(count < numOfItemsToDrop)
			{
				count++;
				yield return new WaitForSeconds(0.05f);
				
				Vector3 rndPosition = new Vector3(Random.Range(dropHolder.transform.position.x-8,dropHolder.transform.position.x + 10),Random.Range(dropHolder.transform.position.y-6,dropHolder.transform.position.y+6),Random.Range(dropHolder.transform.position.z-1,dropHolder.transform.position.z+1));	
				
				Object.Instantiate(dropItem, rndPosition, Quaternion.identity);
			}
		}
    }
}
