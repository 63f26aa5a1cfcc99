/*
 * Shows a floating ad box unless ads are removed: it waits for a reward movie to be ready, drops
 * in from above, and bobs beside the camera. The state field goes 0 (idle), 1 (waiting), 2
 * (moving), and a press near the box through setMpos hides it and opens the movie window.
 */
using UnityEngine;
using System;


public class KumoTakarabako : MonoBehaviour {
    public GameCamera gameCamera;
    public WindowUIMana windowUIMana;
    public SpriteRenderer sp;
    public bool on;
    private float fy;
    private float tx;
    private float ty;
    private float setTime;

	private int aoTkarabakoStartOk = 0;

    private float time;
    public void startBlueBox(){
        AdUtils.log("KumoTakarabako startBlueBox");
		if (!AdUtils.getIsRemoveAd()) {
			aoTkarabakoStartOk = 1;
			sp.enabled = false;
            AdUtils.log("KumoTakarabako startBlueBox SetActive");
			this.gameObject.SetActive(true);
			on = true;
		}
    }
    public void BUTTON_debug_BuleBoxStart(){
        startBlueBox();
    }
    void Update () {
        if (aoTkarabakoStartOk == 0){
			return;
		}
		time += Time.deltaTime;

        if (time >= 0.01f){
			if (aoTkarabakoStartOk == 1){
				if(MovieReward_GALBETIAMana.IsReady()){
					aoTkarabakoStartOk = 2;
					setTime = 0;
					if(SystemData.IsIphoneX()){
						tx = UnityEngine.Random.Range(-180,-157);
					}else{
						tx = UnityEngine.Random.Range(-200,-157);
					}
					ty = UnityEngine.Random.Range(-80,-40);
					// The box starts 2000 units above its rest height; each step sets fy to
					// fy*0.95-1, so 2000 becomes 1899, then 1803.05, until it is clamped at zero.
					fy = 2000;
					sp.enabled = true;
				}

				return;
			}
            Vector3 pos = gameCamera.transform.position;
            pos.x = tx;
            pos.y = pos.y + fy + ty - Mathf.Sin(setTime * 0.65f) * 44;
            if (fy > 0) {
                fy *= 0.95f;
                fy--;
                if (fy < 0){
                    fy = 0;
                }
            }
            pos.z = 0;
            this.transform.position = pos;
            setTime += time;
            time = 0;
        }
    }
    public void setMpos(Vector3 pos){
        AdUtils.log("KumoTakarabako setMpos" + Vector3.Distance(pos, this.transform.position));

        // Only a press within 40 units counts; a farther one leaves the box running.
        if (Vector3.Distance(pos, this.transform.position) < 40){
			aoTkarabakoStartOk = 0;

            Vector3 tempd = this.transform.position;
            tempd.x = 0;
            tempd.y = 0;
            tempd.z = 0;
            this.transform.position = tempd;
            this.gameObject.SetActive(false);
            on = false;
            windowUIMana.dougaWindowStart();


        }
    }
    void Awake (){

        // The box starts hidden, so Update runs only after startBlueBox activates it.
        this.gameObject.SetActive(false);
        on = false;


    }
}
