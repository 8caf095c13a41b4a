using UnityEngine;

public class interrupteurSettings : MonoBehaviour
{
    // Start is called before the first frame update
    public bool locked;
    public bool closed; // inutilisé
    void Start()
    {
        // Every switch starts locked.
        locked = true;
        closed = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Invoqué au ramassage du pass
    public void setLocked()
    {
        // This toggles, so a second call locks again.
        if(locked)
        {
            locked = false;
        }
        else
        {
            locked = true;
        }
        // Light and material change on every toggle, whether locking or unlocking.
        changeLight();
    }

    // Change la couleur de la lumière en bleu également
    private void changeLight()
    {
        Light myLight = transform.GetComponent<Light>();
        Color myColor = new Color(24f, 19f, 207f);
        myLight.color = myColor;
        myLight.intensity = 0.001f;

        transform.GetComponent<Renderer>().material = Resources.Load<Material>("Materials/Blue_Eye");
    }
}
