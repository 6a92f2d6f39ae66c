/*
 * Letterboxes the camera once, in Start, so the drawn area keeps target_aspect, centred in the
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//保持游戏画面比例：按屏幕宽高给相机加黑边
public class ControllingCameraAspectScript : MonoBehaviour
{
	public float target_aspect = 9f / 16f;//游戏画面比例（宽/高）
	void Start()
	{
		// For example, a 1080x2400 screen gives 0.45 / 0.5625 = 0.8, so the rect spans y 0.1 to
		// 0.9.
		float scale_height = (float)Screen.width / Screen.height / target_aspect;
		Camera cam = GetComponent<Camera>();
		if (scale_height < 1f)
		{
			//屏幕较高：上下黑边
			cam.rect = new Rect(0, (1f - scale_height) / 2f, 1f, scale_height);
		}
		else
		{
			//屏幕较宽：左右黑边
			float scale_width = 1f / scale_height;
			cam.rect = new Rect((1f - scale_width) / 2f, 0, scale_width, 1f);
		}
	}
}
