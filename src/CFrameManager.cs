using UnityEngine;
using ObleBex;

/// <summary>
/// Holds the current screen. ChangeFrame only names the next one; Update releases the current
/// frame, polls the next one's PrevLoading until it returns true, then initializes it.
/// </summary>
public class CFrameManager
{
	private static CFrameManager Instance;

	public static CFrameManager GetInstance
	{
		get
		{
			if (null == Instance)
			{
				Instance = new CFrameManager();
			}
			return Instance;
		}
	}

	private CFrameBase MemCurrentFrame;
	private CFrameBase MemNextFrame;
	private bool MemLoading;

	public CFrameBase CurrentFrame { get { return MemCurrentFrame; } }
	public CFrameBase NextFrame { get { return MemNextFrame; } }

	public void Initialize(CFrameBase frame_)
	{
		ChangeFrame(frame_);
	}

	public void ChangeFrame(CFrameBase frame_)
	{
		MemNextFrame = frame_;
	}

	public void Update()
	{
		if (null != MemNextFrame)
		{
			// Release runs while NextFrame still names the coming frame.
			if (null != MemCurrentFrame)
			{
				MemCurrentFrame.Release();
			}
			MemCurrentFrame = MemNextFrame;
			MemNextFrame = null;
			MemLoading = true;
		}

		if (null == MemCurrentFrame)
			return;

		if (MemLoading)
		{
			if (false == MemCurrentFrame.PrevLoading())
				return;

			MemLoading = false;
			MemCurrentFrame.Initialize();
		}

		MemCurrentFrame.Update();
	}

	public void LateUpdate()
	{
		if (null == MemCurrentFrame || MemLoading)
			return;

		MemCurrentFrame.LateUpdate();
	}

	public bool SendMessageEvent(eEventFRAME eventtype_, params object[] data_)
	{
		if (null == MemCurrentFrame)
			return false;

		return MemCurrentFrame.ReciveEvent(eventtype_, data_);
	}

	public CTutorialManager GetTutorialMgr()
	{
		GameObject obj = GameObject.Find("TutorialManager");
		if (null == obj)
			return null;

		return obj.GetComponent<CTutorialManager>();
	}

	public void Release()
	{
		if (null != MemCurrentFrame)
		{
			MemCurrentFrame.Release();
			MemCurrentFrame = null;
		}
		MemNextFrame = null;
	}
}
