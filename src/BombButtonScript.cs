/*
 * Bomb button: while bombs remain, a press clears every obstacle through CreateObstacle, shakes
 * the camera and plays the attached sound, with the remaining count shown in a GUIText as "x" and
 * the number. Start looks up the rocket, obstacle creator, camera shake and pause script once, and
 * Update relies on all of them being present. When the count is zero, the script hides its texture
 * and text and switches itself off.
 */
using UnityEngine;

[System.Serializable]
public class BombButtonScript : MonoBehaviour {
	public int bombCount;
	
	public GUIText bombCountText;
	
	private RocketControlScript rocketControl;
	private CreateObstacle obstacleCreateScript;
	private CameraShake shakeScript;
	
	private Behaviour gamePauseBehaviour;
	
	// Use this for initialization
	public virtual void  Start (){
		Messenger.instance.Listen("banner", this);
			
		enabled = true;
		guiTexture.enabled = true;
		bombCountText.enabled = true;

		rocketControl = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
		obstacleCreateScript = (CreateObstacle)FindObjectOfType(typeof(CreateObstacle));
		
		shakeScript = Camera.main.GetComponent("CameraShake") as CameraShake;
		
		gamePauseBehaviour = FindObjectOfType(typeof(GamePauseScript)) as Behaviour;
		
		bombCountText.text = "x" + bombCount.ToString();
		bombCountText.material.color = new Color(0.215f, 0.160f, 0.129f, 1);
		
		Vector3 pos = transform.position;
		pos.y = 0.085f;
		transform.position = pos;
		Vector3 textPos = bombCountText.transform.position;
		textPos.y = 0.07f;
		bombCountText.transform.position = textPos;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(bombCount > 0){
			// Fire1 only counts when the mouse is over this button's texture; the c key or the
			// middle mouse button fire from anywhere.
			if((Input.GetButtonDown("Fire1") || Input.GetKeyDown("c") || Input.GetMouseButtonDown(2)) && (guiTexture.HitTest(Input.mousePosition) || Input.GetKeyDown("c") || Input.GetMouseButtonDown(2)))
				if(rocketControl.property.lifeCount > 0 && !gamePauseBehaviour.enabled){
					bombCount--;
					if(bombCount > 0)
						bombCountText.text = "x" + bombCount.ToString();
					else
						bombCountText.text = "";
					
					shakeScript.SetShake();
					
					obstacleCreateScript.DestroyAllObstacle();
					
					audio.Play();
					
					// Obstacles are re-enabled only when the rocket's booster is not running.
					if(!rocketControl.GetBoosterState())
						obstacleCreateScript.EnableObstacle();
				}
		}
		else{
			// Disabling the script stops Update, so the button stays hidden until something
			// enables it again.
			enabled = false;
			guiTexture.enabled = false;
			bombCountText.enabled = false;
		}
	}
}
