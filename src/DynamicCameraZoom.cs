/*
 * Keeps both players framed by a Cinemachine virtual camera. Each LateUpdate the camera eases
 * toward the players' midpoint and is pushed sideways when either player enters a side third of
 * the view. Its orthographic size grows with the distance between the players. A player who leaves
 * the viewport gets an indicator object pinned just inside the screen edge. Nothing runs until
 * both player transforms are assigned.
 */
using UnityEngine;
using Cinemachine;

public class DynamicCameraZoom : MonoBehaviour
{
    public Transform player1;
    public Transform player2;
    public float minZoom = 5f;
    public float maxZoom = 10f;
    public float zoomLimiter = 50f;
    public float maxDistance = 20f;
    public float lerpSpeed = 5f;

    public GameObject player1Indicator;
    public GameObject player2Indicator;
    public float borderOffset = 0.1f;

    private CinemachineVirtualCamera virtualCamera;
    private Camera mainCamera;

    void Start()
    {
        virtualCamera = GetComponent<CinemachineVirtualCamera>();
        mainCamera = Camera.main;
    }

    /// <summary>
    /// LateUpdate runs after the players have moved this frame, so the camera works from their
    /// final positions.
    /// </summary>
    void LateUpdate()
    {
        if (player1 != null && player2 != null)
        {
            AdjustCameraPositionAndZoom();
        }
    }

    void AdjustCameraPositionAndZoom()
    {
        Vector3 centerPosition = (player1.position + player2.position) / 2;
        Vector3 targetPosition = new Vector3(centerPosition.x, centerPosition.y, virtualCamera.transform.position.z);

        Vector3 player1ScreenPoint = mainCamera.WorldToViewportPoint(player1.position);
        Vector3 player2ScreenPoint = mainCamera.WorldToViewportPoint(player2.position);

        // Adjust camera to keep players within the screen boundaries
        if (player1ScreenPoint.x > (1 - 1f / 3f) || player2ScreenPoint.x > (1 - 1f / 3f))
        {
            // The target shifts right when either player's viewport x is above 2/3. With the
            // default maxDistance of 20 the shift is about 6.67 units. This branch is tested
            // first, so it wins when one player is near the right side and the other near the
            // left.
            targetPosition.x += maxDistance / 3; // Move camera right
        }
        else if (player1ScreenPoint.x < (1f / 3f) || player2ScreenPoint.x < (1f / 3f))
        {
            targetPosition.x -= maxDistance / 3; // Move camera left
        }

        // Move the camera smoothly
        virtualCamera.transform.position = Vector3.Lerp(virtualCamera.transform.position, targetPosition, Time.deltaTime * lerpSpeed);

        // Adjust zoom level based on the distance between the two players
        float distance = Vector3.Distance(player1.position, player2.position);
        // With the defaults, a distance of 25 gives t = 25 / 50 = 0.5 and a size of 7.5. Any
        // distance of 50 or more gives the maximum of 10.
        float newZoom = Mathf.Lerp(minZoom, maxZoom, distance / zoomLimiter);
        virtualCamera.m_Lens.OrthographicSize = Mathf.Clamp(newZoom, minZoom, maxZoom);

        // Show/hide profile sprites based on player positions
        UpdateProfileSprites(player1ScreenPoint, player2ScreenPoint);
    }

    /// <summary>
    /// The viewport points are the ones computed before the camera moved this frame. Both
    /// indicators are toggled every frame, but only the off-screen players' indicators are
    /// repositioned.
    /// </summary>
    void UpdateProfileSprites(Vector3 player1ScreenPos, Vector3 player2ScreenPos)
    {
        bool player1OutOfView = IsOutsideViewport(player1ScreenPos);
        bool player2OutOfView = IsOutsideViewport(player2ScreenPos);

        player1Indicator.SetActive(player1OutOfView);
        player2Indicator.SetActive(player2OutOfView);

        if (player1OutOfView)
        {
            PositionIndicator(player1, player1Indicator);
        }

        if (player2OutOfView)
        {
            PositionIndicator(player2, player2Indicator);
        }
    }

    bool IsOutsideViewport(Vector3 screenPos)
    {
        return screenPos.x < 0 || screenPos.x > 1 || screenPos.y < 0 || screenPos.y > 1;
    }

    /// <summary>
    /// Example with borderOffset 0.1: a player at viewport x 1.4 gets an indicator at x 0.9, one
    /// tenth of the screen in from the right edge. The indicator keeps its own z.
    /// </summary>
    void PositionIndicator(Transform player, GameObject indicator)
    {
        Vector3 viewportPos = mainCamera.WorldToViewportPoint(player.position);

        // Clamp the position to keep the indicator within the screen borders
        viewportPos.x = Mathf.Clamp(viewportPos.x, borderOffset, 1 - borderOffset);
        viewportPos.y = Mathf.Clamp(viewportPos.y, borderOffset, 1 - borderOffset);

        // Convert back to world position
        Vector3 worldPos = mainCamera.ViewportToWorldPoint(viewportPos);
        indicator.transform.position = new Vector3(worldPos.x, worldPos.y, indicator.transform.position.z);
    }
}
