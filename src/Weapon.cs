/*
 * Runs the player's gun. B switches between two cure ammo types and swaps the gun texture and
 * indicator to match. Holding Left Shift switches to a third bullet with its own crosshair, and
 * Fire1 launches the selected bullet prefab with a force.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour {

    /// <summary>
    /// Indexed by curBullet: 0 and 1 are the cure bullets and 2 is used while Left Shift is held,
    /// so three entries are needed.
    /// </summary>
    public GameObject[] bullets;
    public int curBullet;
    /// <summary>
    /// Holds the cure type chosen before Left Shift so that releasing the key restores it.
    /// </summary>
    public int staticCurBullet;
    public Transform firePoint;
    public Transform target;
    public float speed;
    public GameObject lethalBullet;
    private GameObject otherBullet;

    public Image crosshairs;
    public Sprite crosshairNormal;
    public Sprite crosshairsEliminate;
    public Texture cureATex;
    public Texture cureBTex;
    public GameObject cureAIndicator, cureBIndicator;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.B))
        {

            curBullet += 1;
            // Wraps the toggle so that pressing B gives 0, 1, 0 in turn.
            if (curBullet > 1)
            {
                curBullet = 0;
            }

            if (curBullet == 0)
            {
                GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", cureATex);

                cureAIndicator.SetActive(true);
                cureBIndicator.SetActive(false);
            }

            if (curBullet == 1)
            {
                GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", cureBTex);
                cureBIndicator.SetActive(true);
                cureAIndicator.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            crosshairs.sprite = crosshairsEliminate;
            staticCurBullet = curBullet;
            curBullet = 2;

            if (Input.GetButtonUp("Fire1"))
            {
                GameObject bullet = (GameObject)Instantiate(bullets[curBullet], firePoint.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody>().AddForce(Vector3.forward * speed);
            }
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            curBullet = staticCurBullet;
            crosshairs.sprite = crosshairNormal;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            GameObject bullet = (GameObject)Instantiate(bullets[curBullet], firePoint.transform.position, gameObject.transform.rotation);
            // The push goes along the target's forward direction, so the shot follows where target
            // faces.
            bullet.GetComponent<Rigidbody>().AddForce(target.forward * speed);
        }
    }
}
