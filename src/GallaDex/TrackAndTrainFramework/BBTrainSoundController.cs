/*
 * Plays train audio: a background source comes from a prefab instantiated in Awake, and horn,
 * stopping and door clips are played as one-shots on this object's own AudioSource, which is
 * fetched in Start.
 */
using UnityEngine;



namespace GallaDex.TrackAndTrainFramework
{
    public class BBTrainSoundController : MonoBehaviour {
	
	    public AudioSource _audioBackground;
	    public AudioSource _audioExtraSound;
	    public AudioClip hornClip;
	    public AudioClip goingClip;
	    public AudioClip stoppingClip;
	    public AudioClip doorsClip;

        void Awake(){
		    GameObject Loadedprefab = Instantiate( Resources.Load("trainBackgroundSound")) as GameObject;
		    _audioBackground =  Loadedprefab.GetComponent<AudioSource>();
	    }

	    // Use this for initialization
	    void Start () {
		    _audioExtraSound = GetComponent<AudioSource>();
	    }
	
	    /// <summary>
	    /// Returns without doing anything if there is no background source. To start, it calls Play
	    /// and then UnPause; to stop, it calls Stop.
	    /// </summary>
	    public void setBackgroundSound(bool wantPlay){
            if(_audioBackground == null) {
               return;
           }
		    if(wantPlay){
			    _audioBackground.Play();
            _audioBackground.UnPause();
		    }else{
			    _audioBackground.Stop();
            }		
	    }
	    public void playHorn(){
            _audioExtraSound.PlayOneShot(hornClip);		
	    }
	    public void playStopping(){
            _audioExtraSound.PlayOneShot(stoppingClip);
	    }
	    public void playDoors(){
            _audioExtraSound.PlayOneShot(doorsClip);
	    }
    }
}
