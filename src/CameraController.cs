/*
 * Makes the main camera follow the player's unit group and zooms both cameras to fit it. Each
 * LateUpdate eases the main camera toward PlayerController.CenterPosition, using IsAllowMove to
 * drop any axis that would push the view past the map bounds. When no zoom tween is running on the
 * main camera, it starts a one-second tween on both cameras to a size set by the unit count.
 */
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] public Transform mainCameraTransform;
    [SerializeField] public Transform uiCameraTransform;

    [SerializeField] public PlayerController playerController;

	private void LateUpdate()
	{
        // 카메라 위치
        Vector3 position;
        position = playerController.CenterPosition;
        Vector3 direction = position - mainCameraTransform.position;
        direction = IsAllowMove(direction);

        // Moves 5 times the remaining gap per second, so at 60 fps each frame covers about 8% of
        // the distance to the center.
        mainCameraTransform.position += new Vector3(direction.x, direction.y) * Time.deltaTime * 5.0f;

        // 카메라 줌
        if (!DOTween.IsTweening(mainCameraTransform.GetComponent<Camera>()))
        {
            // With 30 units the size is 11 + 3 = 14, and from 90 units on it stays at 20.
            float cameraSize = Mathf.Clamp(11.0f + playerController.unitList.Count * 0.1f, 11.0f, 20.0f);
            mainCameraTransform.GetComponent<Camera>().DOOrthoSize(cameraSize, 1).SetEase(Ease.OutQuad);
            uiCameraTransform.GetComponent<Camera>().DOOrthoSize(cameraSize, 1).SetEase(Ease.OutQuad);
        }
        
    }

    /// <summary>
    /// Zeroes an axis if moving Camera.main's screen corners by it would cross the limits; at size
    /// 11 these are ±84 on x and ±45 on y.
    /// </summary>
    private Vector2 IsAllowMove(Vector2 _direction)
	{
        Vector2 sWorldPosition = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        Vector2 eWorldPosition = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight));
        Vector2 returnDirection = _direction;

        if (sWorldPosition.x + _direction.x < - 80.0f - 4 * (Camera.main.orthographicSize / 11.0f) || eWorldPosition.x + _direction.x > 80.0f + 4 * (Camera.main.orthographicSize / 11.0f))
            returnDirection.x = 0;
        if (eWorldPosition.y + _direction.y > 40.0f + 5 * (Camera.main.orthographicSize / 11.0f) || sWorldPosition.y + _direction.y < -40.0f - 5 * (Camera.main.orthographicSize / 11.0f))
            returnDirection.y = 0;

        return returnDirection;
	}
}
