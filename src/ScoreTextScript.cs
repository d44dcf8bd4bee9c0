/*
 * Pops up a "+score" GUIText that drifts upward and hides after 0.15 s.
 */
using UnityEngine;

public class ScoreTextScript : MonoBehaviour {
	
	private float localTime;
	
	// Use this for initializationA
	public void Start () {
		this.guiText.material.color = new Color(0,1,0,1);
	}
	
	public void StartEffect(int score){
		this.guiText.enabled = true;
		this.localTime = 0;
		this.guiText.text = "+"+score;
		this.guiText.material.color = new Color(0,0,1,1);
		
		// Position is not reset between effects. Each StartEffect nudges the text up 0.06 from its
		// current position, and Update keeps drifting it up 0.3 units per second even while
		// hidden.
		float posY = this.transform.position.y+0.06f;
		Vector3 localPos = new Vector3(this.transform.position.x,posY,this.transform.position.z);
		this.transform.position = localPos;
	}
	
	// Update is called once per frame
	public void Update () {
		this.localTime+=Time.deltaTime;
		
		float posY = this.transform.position.y+Time.deltaTime*0.3f;
		Vector3 localPos = new Vector3(this.transform.position.x,posY,this.transform.position.z);
		this.transform.position = localPos;
		
		if( this.localTime>0.15f ){
			this.EndEffect();
		}
	}
	
	public void EndEffect(){
		this.guiText.text = "";
		this.guiText.enabled = false;
	}
}
