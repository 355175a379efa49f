/*
 * Keeps a hit-point total that Start fills to maxHP, that Heal caps at maxHP and Hurt floors at 0,
 * and that SetMaxHP resets.
 */
using UnityEngine;

public class HPManager : MonoBehaviour
{
    public int maxHP = 10;
    public int currentHP;

    // Start is called before the first frame update
    void Start()
    {
        currentHP = maxHP;
    }

    public void Heal(int num)
    {
        currentHP += num;
        if(currentHP > maxHP)
        {
            currentHP = maxHP;
        }
    }

    public void Hurt(int num)
    {
        currentHP -= num;
        if(currentHP <= 0) {
            currentHP = 0;
        }
    }

    // extra function
    public int CurrentHP()
    {
        return currentHP;
    }
    public int MaxHP()
    {
        return maxHP;
    }
    /// <summary>
    /// Sets the cap and the current value together, so raising or lowering the maximum also refills
    /// HP to exactly that value.
    /// </summary>
    public void SetMaxHP(int value)
    {
        maxHP = value;
        currentHP = value;
    }
}
