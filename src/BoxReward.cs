/*
 * When the ball hits it, hides and disables the box so it can't be hit again, plays a sound,
 * grants a random reward, and destroys it after 2.5 seconds.
 */
using UnityEngine;

public class BoxReward : Box
{
	void Action ()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<BoxCollider>().enabled = false;

		GetComponent<AudioSource>().Play();
		GetComponent<MeshRenderer>().enabled = false;

		// The integer Range excludes 3, so 0, 1 and 2 each come up a third of the time.
		int rand = Random.Range(0,3);

		switch(rand)
		{
		case 0:
			GuiManager.coins += 50;
			RewardMsg.ShowReward(50,RewardMsg.rewardTypes.coins);
			break;
		case 1:
			GuiManager.hardCoins += 5;
			RewardMsg.ShowReward(5,RewardMsg.rewardTypes.hardCoins);
			break;
		default:
			GuiManager.lives++;
			RewardMsg.ShowReward(1,RewardMsg.rewardTypes.lifes);
			break;
		}

		Destroy(gameObject,2.5f);
	}

	void OnCollisionEnter(Collision collision)
	{
		if(!collision.transform.CompareTag("Ball"))
			return;

		Action();
	}
}
