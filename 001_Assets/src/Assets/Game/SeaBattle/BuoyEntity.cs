/*
 * Moves a buoy left at a fixed speed on each physics step and destroys it once it falls seven
 * units behind the ship given to Init.
 */
using UnityEngine;

public class BuoyEntity : MonoBehaviour
{

    private Ship aim;

    private float MoveSpeed = 1;

    public void Init(Ship playersShip)
    {
        aim = playersShip;
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        Move();
    }

    protected void Move()
    {
        Vector2 position = transform.position;
        position.x -= MoveSpeed * Time.deltaTime;
        transform.position = position;

        // Example: with the ship at x = 3, the buoy is removed once its x drops below -4.
        if (position.x < aim.transform.position.x - 7)
        {
            DestroyUnit();
        }
    }

    private void DestroyUnit()
    {
        Destroy(this.gameObject);
    }
}
