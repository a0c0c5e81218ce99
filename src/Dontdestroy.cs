using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Only the first instance survives; copies in later loaded scenes destroy their own GameObject in
/// Awake.
/// </summary>
public class Dontdestroy : MonoBehaviour
{
    public static Dontdestroy instance = null;              //Static instance of Dontdestroy which allows it to be accessed by any other script.
  

    public static Dontdestroy Instance
    {
        get
        {
            // Covers access before Awake runs; if none exists in loaded scenes, instance stays
            // null and the next line throws.
            if(instance==null)
            {
                instance = GameObject.FindObjectOfType<Dontdestroy>();
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;

            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(this);
        }

        //If instance already exists and it's not this:
        else if (instance != this)
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance.
            Destroy(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
