/// <summary>
/// Contract for anything that can receive an integer amount of damage.
/// </summary>
public interface ITakeDamage
{
	void TakeDamage(int damage);
}
