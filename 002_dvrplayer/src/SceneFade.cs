using UnityEngine;
using System.Collections;

/// <summary>
/// Draws a full-rect overlay through OnGUI that fades to opaque, calls the handler, then fades back
/// to clear.
/// </summary>
public class SceneFade : SingletonMonoBehaviour<SceneFade>
{

    //渐变过程中回调
    public delegate void FinishHandle();

    private Color m_Color;
    private Rect m_rect;
    private Texture2D m_texture;
    private Texture2D m_blackTexture;
    private float m_time;
    private bool hasFinish;

    /// <summary>
    /// 开始场景淡入淡出
    /// </summary>
    /// <param name="time">设置场景渐变时间</param>
    /// <param name="rect">设置场景的大小</param>
    public void StartFade(FinishHandle finishHandle, float time, Rect rect)
    {
        StartFade(finishHandle, time, rect, null);
    }

    /// <summary>
    /// 开始场景淡入淡出
    /// 默认将整个场景全屏显示完成淡入淡出效果
    /// </summary>
    public void StartFade(FinishHandle finishHandle, float time)
    {
        StartFade(finishHandle, time, new Rect(0, 0, Screen.width, Screen.height), null);
    }

    /// <summary>
    /// 停止场景淡入淡出
    /// 用户调用，防止淡入淡出导致的等待
    /// </summary>
    public void StopFade(FinishHandle finishHandle)
    {
        // DoFade is started by its name, so it can be stopped by the same name; the overlay it
        // would have cleared is cleared here.
        StopCoroutine("DoFade");
        m_texture = null;
        // Calls the handler only if the fade has not already called it, so it is not invoked
        // twice.
        if (finishHandle != null && !hasFinish)
            finishHandle();
    }

    public void StartFade(FinishHandle finishHandle, float time, Rect rect, Texture2D texture)
    {
        m_Color = Color.black;
        m_time = time;
        m_rect = rect;
        if (texture == null)
        {
            // Without a texture, a 1x1 black texture, made on the first such fade and kept for the
            // next ones, is stretched over the rect.
            if (m_blackTexture == null)
            {
                m_blackTexture = new Texture2D(1, 1);
                m_blackTexture.SetPixel(0, 0, m_Color);
                m_blackTexture.Apply();
            }
            m_texture = m_blackTexture;
        }
        else
        {
            m_texture = texture;
        }
        StartCoroutine("DoFade", finishHandle);
    }

    void OnGUI()
    {
        if (m_texture != null)
        {
            GUI.depth = -100; //设置于最上层完全挡住其他元素
            GUI.color = m_Color;
            GUI.DrawTexture(m_rect, m_texture);
        }
    }

    IEnumerator DoFade(FinishHandle finishHandle)
    {
        hasFinish = false;
        float timer = 0.0f;
        // A time of zero or less skips both loops, so the handler runs at once and the overlay is
        // cleared.
        while (timer < m_time)
        {
            m_Color.a = Mathf.InverseLerp(0, 1f, timer / m_time); //渐变为不透明
            yield return null;
            timer += Time.deltaTime;
        }

        // hasFinish is only set when a handler exists; the fade back to clear starts right after
        // the handler returns.
        if (finishHandle != null)
        {
            finishHandle();
            hasFinish = true; 
        }

        timer = 0.0f;
        while (timer < m_time)
        {
            m_Color.a = Mathf.InverseLerp(1f, 0f, timer / m_time); //渐变为透明
            yield return null;
            timer += Time.deltaTime;
        }
        if (m_texture != null)
        {
            // Clearing the texture stops OnGUI drawing the overlay.
            m_texture = null;
        }
    }

    public override void Initialize()
    {

    }
}
