/*
 * Fills a vertical band of the map with cloud sprites of random size and alpha in Start. The
 * scene's cloudBaseObj becomes the first cloud at startPos. Copies are then cloned from it, each
 * placed half its own size above the previous one, until the position reaches MAX_POS.
 */
using UnityEngine;

public class MapCloudManager : MonoBehaviour
{
	public GameObject cloudBaseObj;
    public int startPos = 1500;
    public int cloudSizeMin = 400;
    public int cloudSizeMax = 600;
    public float cloudAlphaMin = 0.5f;
    public float cloudAlphaMax = 0.9f;
	public int MAX_POS = 9700;
	public int yAboveTopStage = 800;

	private static MapCloudManager _instance;

	public static MapCloudManager GetInstance()
	{
		return _instance;
	}

	void Start()
	{
        _instance = this;
		InitAllClouds();
	}

	public void InitAllClouds()
	{
        float yPos = startPos;
        int size = 0;
        GameObject cloudObj;
        int index = 1;
        float alpha = UnityEngine.Random.Range(cloudAlphaMin, cloudAlphaMax);
        // Random.Range with int arguments excludes the maximum, so with the defaults sizes run
        // from 400 to 599.
        size = UnityEngine.Random.Range(cloudSizeMin, cloudSizeMax);
        cloudBaseObj.transform.localPosition = new Vector3(0, yPos, 0);
        cloudBaseObj.transform.localScale = new Vector3(size, size, 1f);
        cloudBaseObj.name = "cloud" + index.ToString("00");
        UISprite _cloudSprite = cloudBaseObj.GetComponent(typeof(UISprite)) as UISprite;
        _cloudSprite.alpha = alpha;
        while (yPos < MAX_POS)
        {
            alpha = UnityEngine.Random.Range(cloudAlphaMin, cloudAlphaMax);
            size = UnityEngine.Random.Range(cloudSizeMin, cloudSizeMax);
            // Integer halving: a size of 451 advances y by 225. The loop test happens before this
            // step, so the last cloud can sit up to 299 above MAX_POS.
            yPos += size / 2;
            // Cloning copies the base's current scale and alpha, but both are overwritten below.
            cloudObj = Instantiate(cloudBaseObj) as GameObject;
            index++;   
            // Sharing the base's parent puts every clone's local position in the same frame as the
            // base.
            cloudObj.transform.parent = cloudBaseObj.transform.parent;
            cloudObj.name = "cloud" + index.ToString("00");
            cloudObj.transform.localPosition = new Vector3(0, yPos, 0);
			cloudObj.transform.localScale = new Vector3(size, size, 1f);

			_cloudSprite = cloudObj.GetComponent(typeof(UISprite)) as UISprite;
            _cloudSprite.alpha = alpha;
        }
	}

	void Update()
	{
	}
}
