using UnityEngine;
using UnityEngine.UI;

//---------------------------------------------------------------------------------------------
/// <summary>
/// 본진 아이콘 / 화살표 를 화면 테두리에 고정
/// </summary>
public class ReturnHomeMarker : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------
    #region Variables
    // 변수

    public RectTransform homeIcon = null;
        // 본진 아이콘
    public RectTransform arrow = null;
        // 화살표
    [SerializeField] public Transform target;
        // 본진 타겟
    [SerializeField] public float zDistance;
        // 본진과 카메라 간 간격
    
    private Camera mainCamera;
        // 메인 카메라
    private bool isActive;
    /// <summary>
    /// Cached Image of homeIcon; set only in SetMarkerTo(true) and cleared in OnDisable, so
    /// LateUpdate needs SetMarkerTo(true) to have run since the last disable.
    /// </summary>
    private Image home;
#endregion
    //---------------------------------------------------------------------------------------------
    #region private functions
    // 비공개 함수

    private void Awake ()
    {
        // 메인 카메라
        // Cached once here; if Camera.main changes later, the marker keeps projecting through the
        // old camera.
        mainCamera = Camera.main;
    }
    //---------------------------------------------------------------------------------------------
    /// <summary>
    /// Caches the current Camera.main again.
    /// </summary>
    public void ResetCamera()
    {
        mainCamera = Camera.main;
    }
    //---------------------------------------------------------------------------------------------
    public void SetHomeIcon(Sprite sprite)
    {
        // Sets the same sprite on this object's Image and on the home icon's Image.
        gameObject.GetComponent<Image>().sprite = sprite;
        homeIcon.GetComponent<Image>().sprite = sprite;
    }
    //---------------------------------------------------------------------------------------------
    /// <summary>
    /// 마커가 비활성화 되면
    /// Home 컴포넌트 초기화
    /// </summary>
    private void OnDisable ()
    {
        home = null;
    }
    //---------------------------------------------------------------------------------------------
    public void SetMarkerTo (bool isEnabled)
    {
        if (isEnabled)
        {
            if (GameData.HomeDirection == Direction.Left)
            {
                home = homeIcon.GetComponent<Image>();
                // Mirrors the arrow sprite by axis: negative x for left, negative y for up; right
                // and every other direction use the unflipped scale.
                arrow.localScale = new Vector3(-1, 1, 1);
            }
            else if (GameData.HomeDirection == Direction.Right)
            {
                home = homeIcon.GetComponent<Image>();
                arrow.localScale = new Vector3(1, 1, 1);
            }
            else if (GameData.HomeDirection == Direction.Up)
            {
                home = homeIcon.GetComponent<Image>();
                arrow.localScale = new Vector3(1, -1, 1);
            }
            else
            {
                home = homeIcon.GetComponent<Image>();
                arrow.localScale = new Vector3(1, 1, 1);
            }

            isActive = true;
            gameObject.SetActive(true);
        }
        else
        {
            isActive = false;
            gameObject.SetActive(false);
        }
    }
    //---------------------------------------------------------------------------------------------
    /// <summary>
    /// 카메라 화면내 주인공 위치 표시, 본진 아이콘/화살표 함께 이동
    /// 본진 구역 내에 있다면 본진 아이콘/화살표 가림  
    /// </summary>
    private void LateUpdate ()
    {
        // 주인공 기지가 없다면 return
        if (AbilityManager.Instance.hasHQ == false)
        {
            // Without a headquarters there is nothing to point at, and the icon and arrow keep
            // their last state.
            return;
        }

        Vector2 position = Vector2.zero;

        // ===================================== Vector 계산

        // 카메라 화면내 주인공 위치 
        Vector3 screenPosition = mainCamera.WorldToScreenPoint(target.position);
        Debug.Log("screenPosition:: " + screenPosition);

        // 불린 값: 본진 구역내 주인공이 있는지
        // 주인공이 본진 구역 내에 있다면 본진 아이콘 비활성화
        bool isInHomeLand = (GameData.HomeDirection == Direction.Left && target.localPosition.x < 0f && Mathf.Abs(target.localPosition.x) <= zDistance) ||
                            (GameData.HomeDirection == Direction.Right && target.localPosition.x > 0f && Mathf.Abs(target.localPosition.x) <= zDistance) ||
                            (GameData.HomeDirection == Direction.Up && target.localPosition.z > 0f && Mathf.Abs(target.localPosition.z) <= zDistance) ||
                            target.localPosition.x == 0f;
        
        // Same test as isInHomeLand without the zDistance limit: the target is on the home side,
        // or exactly at x = 0.
        bool isAbleReturn = (GameData.HomeDirection == Direction.Left && target.localPosition.x < 0f) ||
                            (GameData.HomeDirection == Direction.Right && target.localPosition.x > 0f) ||
                            (GameData.HomeDirection == Direction.Up && target.localPosition.z > 0f) ||
                            target.localPosition.x == 0f;

            // 화면 내에서 주인공이 이동 가능한 공간
        Vector3 limit = new Vector3(Screen.width - 125f, Screen.height - 125f, 0); 

        // 본진 아이콘, 화살표 화면기준 왼쪽정 
        if (screenPosition.x <= 125f)
        {
            position.x = 0f;
            // 125 px edge band: the arrow slides up to 25 px outward, e.g. screen x 62.5 gives 0.5
            // and anchored x -12.5.
            float directionX = Mathf.Clamp01((125f - screenPosition.x) / 125f);
            arrow.anchoredPosition = new Vector2(-25f * directionX, arrow.anchoredPosition.y);
        }
        else if (screenPosition.x < limit.x)
        {
            position.x = screenPosition.x - 125f;
            arrow.anchoredPosition = new Vector2(0f, arrow.anchoredPosition.y);
        }
        else
        {
            // Right edge pins the icon at width minus 250, the 125 px margin plus the 125 px
            // offset used in the middle branch.
            position.x = Screen.width - 250f;
            float directionX = Mathf.Clamp01((screenPosition.x - limit.x) / 125f);
            arrow.anchoredPosition = new Vector2(25f * directionX, arrow.anchoredPosition.y);
        }
        // 본진 아이콘, 화살표 화면기준 하단면
        if (screenPosition.y <= 125f)
        {
            position.y = 0f;
            float directionY = Mathf.Clamp01((125f - screenPosition.y) / 125f);
            // The vertical pass reads the x this frame's horizontal pass wrote, so the two axes
            // combine into a diagonal offset at corners.
            arrow.anchoredPosition = new Vector2(arrow.anchoredPosition.x, -25f * directionY);
        }
        else if (screenPosition.y < limit.y)
        {
            position.y = screenPosition.y - 125f;
            arrow.anchoredPosition = new Vector2(arrow.anchoredPosition.x, 0f);
        }
        else
        {
            position.y = Screen.height - 250f;
            float directionY = Mathf.Clamp01((screenPosition.y - limit.y) / 125f);
            arrow.anchoredPosition = new Vector2(arrow.anchoredPosition.x, 25f * directionY);
        }

        // ===================================== 위치 변경

        if (isAbleReturn)
        {
            //*************************** 본진 구역 내에 있다
            if (isInHomeLand)
            {
                home.enabled = false;
                arrow.gameObject.SetActive(false);
            }
            //*************************** 본진 구역 내에 없다
            else
            {
                // 본진 아이콘, 화살표 제외 영역에 주진영 있음
                if (screenPosition.x >= 125f && screenPosition.y >= 125f && screenPosition.x <= 1160f && screenPosition.y <= 612f)
                {
                    arrow.gameObject.SetActive(false);
                }
                // 나머지 영역 (본진 아이콘, 화살표)
                else
                {
                    arrow.gameObject.SetActive(true);


                    home.enabled = true;
                    homeIcon.anchoredPosition = position;
                    // Vector2.Angle is unsigned, so the cross product's z supplies the sign: e.g.
                    // offset (-25, 0) gives 90 and negative z, so a rotation of 90.
                    float angle = Vector2.Angle(arrow.anchoredPosition, Vector2.up);

                    Vector3 cross = Vector3.Cross(arrow.anchoredPosition, Vector2.up);
                    arrow.eulerAngles = new Vector3(0, 0, cross.z < 0 ? angle : -angle);
                }
            }
        }
        else
        {
            home.enabled = false;
            arrow.gameObject.SetActive(false);
        }
    }
#endregion
}
