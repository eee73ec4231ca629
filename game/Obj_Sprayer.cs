using UnityEngine;

[System.Serializable]
public class Obj_Sprayer : MonoBehaviour
{

	public GameObject WaterSplash;
	
	public bool Moves;
	public float CollisionZoneSize = 1.5f;
	public bool CanRun;
	public bool Running;
	public Vector3 StartPosition;
	public float MoveSpeed;

    public virtual void Start()
    {
        // The trigger volume is CollisionZoneSize*2 wide on X and Z and flat on Y; with the
        // default of 1.5, that is 3 x 0.1 x 3.
        transform.localScale = new Vector3(CollisionZoneSize*2.0f, 0.1f, CollisionZoneSize*2.0f);

        // The parent's position is stored because the parent is what moves along the path.
        StartPosition = transform.parent.transform.position;
    }
	
	// Update is called once per frame
	public virtual void  Update (){
	

        if (Moves) // If the water moves
        {
            // While the player is locked and has not won, the sprayer goes back to its start and
            // stops. After a win it stays where it is.
            if (GamePlayManager.PlayerLocked && !GamePlayManager.Victory) // If the player is locked, and isn't victorrious
            {
                transform.parent.transform.position = StartPosition; // Reset our position to the start position
                CanRun = false; // Disable movement
            }
            else if (!GamePlayManager.PlayerLocked) // If the player is not locked, enable movement
                CanRun = true;

            // Running stops MoveTo from being issued again every frame. The path is looked up by
            // the parent object's name.
            if (CanRun && !Running) // If we can run, and aren't already running
            {
                iTween.MoveTo(transform.parent.transform.gameObject, iTween.Hash("path", iTweenPath.GetPath(transform.parent.transform.name), "time", MoveSpeed, "easetype", iTween.EaseType.easeInOutSine, "looptype", "pingpong")); // Start the moving tween, following the specified path
                Running = true; // Set the running flag
            }
            else if (!CanRun) // If we can't run, stop the water from moving
            {
                iTween.Stop(transform.parent.transform.gameObject); // Stop the moving tween
                Running = false; // Set the running flag to false
            }
        }
	}
	
	public virtual void OnTriggerEnter (Collider hit){

    if (hit.transform.name == "Player" && !GamePlayManager.Victory)
    {
        GamePlayManager.PlayerAlive = false;
        // The splash is placed 0.05 below the player.
        Instantiate(WaterSplash, new Vector3(hit.transform.position.x, hit.transform.position.y - 0.05f, hit.transform.position.z), new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
    }							
	}
}
