using UnityEngine;

/// <summary>
/// 邊緣接觸管理器
/// ContectEdge - Edge Contact Manager
/// 
/// 設置遊戲區域的邊界牆，防止角色走出屏幕
/// Sets up boundary walls for game area to prevent characters from moving off screen
/// </summary>
public class ContectEdge : MonoBehaviour
{
    /// <summary> 左牆 Left wall </summary>
    public Transform leftWall;
    /// <summary> 右牆 Right wall </summary>
    public Transform rightWall;
    /// <summary> 上牆 Top wall </summary>
    public Transform topWall;
    /// <summary> 下牆 Bottom wall </summary>
    public Transform bottomWall;

    /// <summary> 左邊界寬度 Left boundary width </summary>
    public int leftWidth;
    /// <summary> 右邊界寬度 Right boundary width </summary>
    public int rightWidth;
    /// <summary> 上邊界寬度 Top boundary width </summary>
    public int topWidth;
    /// <summary> 下邊界寬度 Bottom boundary width </summary>
    public int bottomWidth;

    /// <summary> 主相機 Main camera </summary>
    public Camera mainCamera;

    /// <summary>
    /// 初始化邊界牆壁
    /// Initialize boundary walls
    /// </summary>
    private void Awake()
    {
        //獲取右邊X和左邊X
        float _leftX = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x; //螢幕左下角世界座標
        // Only the x values and the bottom y are read from screen corners. With the z argument at
        // 0, this assumes an orthographic camera.
        float _rightX = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x; //螢幕右下角世界座標
        // Both side walls move 5 world units inward from the screen edges.
        _rightX -= 5; //讓右牆往內移
        _leftX += 5; //讓左牆往內移
        //計算上邊Y和下邊Y
        float _topY = mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;//螢幕左上角
        float _bottomY = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y; //螢幕左下角

        //設置四周的邊角
        leftWall.position = new Vector3(_leftX - leftWidth / 2f, leftWall.position.y, 0);//設置左邊的邊城X
        rightWall.position = new Vector3( _rightX + rightWidth / 2f, rightWall.position.y, 0);//設置右邊的邊城X
        topWall.position = new Vector3(topWall.position.x, _topY - topWidth / 2f, 0);//設置上邊的邊城Y
        bottomWall.position = new Vector3(bottomWall.position.x, _bottomY + bottomWidth / 2f, 0);//設置下邊的邊城Y
    }

}
