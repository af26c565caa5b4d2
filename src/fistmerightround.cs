using UnityEngine;

public class fistmerightround : MonoBehaviour
{
	private void Update()
	{
		base.transform.Rotate(0f, 0f, -150f * Time.deltaTime);
	}
	public void ResetRotatiom()
	{
		GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 0f);
	}
}
