/*
 * Plays the hero's transformation: it refills power and life, shows a charge effect and a particle
 * effect, swaps the head sprite after one second and ends the effects after two.
 * forceTransformSkin swaps the head sprite at once without effects, and showPowerUpEffect restarts
 * a separate particle effect.
 */
using UnityEngine;

public class TransformHelper : MonoBehaviour {
    public GameObject pretransfromEffect;
    public GameObject transformEffect;
    
    public GameObject powerUpEffect;

    [Header("Body Define")]
    public GameObject heroHead;

    void Start() {
        pretransfromEffect.SetActive(false);
        pretransfromEffect.GetComponent<Renderer> ().enabled = false;
    }

    int _targetSSJLevel = 0;
    public void showTransformEffect(int targetSSJLevel = 0) {
        _targetSSJLevel = targetSSJLevel;
        // refill recomputes maximum power and life from the player's current level.
        PowerManager.instance.refill();
		SoundManager.instance.playKamehaStart();
        // A repeated call within two seconds cancels the earlier end timer, so it cannot cut the
        // new effects short.
        CancelInvoke("endTransformEffect");
        pretransfromEffect.SetActive(true);
        pretransfromEffect.GetComponent<Renderer> ().enabled = true;
        pretransfromEffect.GetComponent<Animation> ().Play();
        // Force reload
        transformEffect.SetActive(false);
        transformEffect.GetComponent<Renderer>().enabled = false;
        transformEffect.SetActive(true);
        transformEffect.GetComponent<Renderer>().enabled = true;
        transformEffect.GetComponent<ParticleSystem>().Play();

        Invoke("_transformSkinSSJLevel", 1f);

        Invoke("endTransformEffect", 2f);
    }

    public void forceTransformSkin(int level) {
        _targetSSJLevel = level;
        _transformSkinSSJLevel();
    }

    void _transformSkinSSJLevel() {
        // A level above Config.maxTransformSupported leaves the head unchanged; level 3 loads
        // "transforms/ssj3/dau" from Resources.
        if (_targetSSJLevel <= Config.maxTransformSupported) {
            heroHead.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(
                "transforms/ssj" +  _targetSSJLevel.ToString("D1") + "/dau");
        } 
    }



    public void endTransformEffect() {
        SoundManager.instance.playDragonRecall();
        pretransfromEffect.SetActive(false);
        pretransfromEffect.GetComponent<Renderer> ().enabled = false;
        transformEffect.SetActive(false);
        transformEffect.GetComponent<Renderer>().enabled = false;
        transformEffect.GetComponent<ParticleSystem>().Stop();
    }


    public void showPowerUpEffect() {
        // The same off-then-on toggle restarts the effect even if it is still playing.
        powerUpEffect.SetActive(false);
        powerUpEffect.GetComponent<Renderer> ().enabled = false;
        powerUpEffect.SetActive(true);
        powerUpEffect.GetComponent<Renderer>().enabled = true;

        powerUpEffect.GetComponent<ParticleSystem>().Play();
    }
}
