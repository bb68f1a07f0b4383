using UnityEngine;

/// <summary>
/// Game play system
/// </summary>
public class GameState
{
    public enum State
    {
        Idle,//初始状态
        Down,//开始下降
        Wait,//达到目标点等待
        Up,//上升
        SpeedUp,//速度加快
        Over//生命衰竭
    }
        
    /// <summary>
    /// Static and shared by every reader; starts as Idle, the zero value.
    /// </summary>
    public static State currentState;

}
