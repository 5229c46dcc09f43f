using UnityEngine;
using UnityEngine.Tilemaps;

public class IceBreaker : MonoBehaviour
{
    public Transform Player;
    private int speed = 10;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves only while 0.6 units or more away, so the breaker trails the player onto cells it
        // has left.
        if (Vector3.Distance(transform.position, Player.position) >= 0.6f)
        {
            
            transform.position= Vector3.MoveTowards(transform.position,Player.position,speed*Time.deltaTime);
            
        }
        
    }
}
