using UnityEngine;

namespace BelriTra
{
/// <summary>
/// A unit with health and damage: when its collider meets another unit's, it takes that unit's damage.
/// </summary>
public class UnitState : MonoBehaviour
{
	public float health = 1;
	public float damage = 1;

	void OnTriggerEnter(Collider other)
	{
		UnitState unit = other.GetComponent<UnitState>();
		if (unit != null)
		{
			OnCollision(unit.damage);
		}
	}

	public virtual void OnCollision(float damage)
	{
		health -= damage;
		if (health <= 0)
		{
			Kill();
		}
	}

	/// <summary>
	/// Hides the unit and turns its collider off, leaving the object active.
	/// </summary>
	public virtual void Kill()
	{
		renderer.enabled = false;
		collider.enabled = false;
	}
}
}
