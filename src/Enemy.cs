using UnityEngine;
/// <summary>
/// 被击中掉血, 血量为0时死亡 (不再是 "Enemy")
/// </summary>
public class Enemy : MonoBehaviour {

	public int hp = 10;

	public void BeHit(int damage)
	{
		if (hp <= 0)
		{
			return;
		}
		hp -= damage;
		if (hp <= 0)
		{
			hp = 0;
			gameObject.tag = "Untagged";
			gameObject.SetActive(false);
		}
	}
}
