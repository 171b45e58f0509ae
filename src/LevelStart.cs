/*
 * Shows MD and disables the main camera's TimeController at start, then, when a left click's
 * raycast hits LSB, waits three seconds before hiding MD, enabling the pause-tagged object's
 * BoxCollider and re-enabling the TimeController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour {

    public GameObject MD;
    public GameObject LSB;
    public GameObject Loading;
    public Camera cam;
    RaycastHit hit;
    Ray ray;

    // Use this for initialization
    void Start () {
        MD.SetActive(true);
       
        GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        ray = cam.ScreenPointToRay(Input.mousePosition);

        // Only the nearest collider along the cursor ray counts, so any object in front of LSB
        // takes the click instead.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            
            GameObject Pressed = hit.collider.gameObject;
            if (Pressed == LSB)
            {
                StartCoroutine("levelStart");
            }
        }
    }

    IEnumerator levelStart()
    {
        yield return new WaitForSeconds(3);
        MD.SetActive(false);
        GameObject.FindWithTag("pause").GetComponent<BoxCollider>().enabled = true;
        GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
    }
}
