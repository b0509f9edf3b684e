/*
 * Wraps iOS ReplayKit screen recording in a four-state machine and broadcasts STARTED, STOPPED and
 * TRYING_TO_START notifications to subscribers. Start and stop requests set intermediate states
 * because ReplayKit does not finish immediately. Update polls ReplayKit each frame to confirm that
 * recording has begun, or to wait until a finished video can be previewed.
 */
using UnityEngine;
using UnityEngine.iOS;

public class Recording : MonoBehaviour 
{
	public delegate void RecordingEventHandler(RecordingNotification message);
	public event RecordingEventHandler Notified;
	public RecordButton recButton;

	public enum RecordingNotification
	{
		STOPPED,
		STARTED,
		TRYING_TO_START
	}

	enum RecordingState
	{
		STOPPED,
		RECORDING,
		TRYING_TO_RECORD,
		WAITING_FOR_VIDEO
	}

	RecordingState state;
	public static Recording Instance;
	bool firstRun;
	bool recording;

	// Use this for initialization
	void Start() 
	{
		state = RecordingState.STOPPED;
	}

	void Awake()
	{
		// Assigned in Awake, so other components can reach the instance from their own Start.
		Instance = this;
	}

	public void Toggle()
	{
		// Only the STOPPED state starts a recording. Any other state, including one still waiting
		// to start or waiting for the video, is treated as a stop request.
		if (state == RecordingState.STOPPED) 
		{
			StartRecording ();
		} 
		else 
		{
			StopRecording ();
		}
	}

	public void StartRecording()
	{
		// Does nothing when ReplayKit is unsupported or already recording, so no state change or
		// notification happens.
		if (ReplayKit.supported && !ReplayKit.isRecording) 
		{
			if (!firstRun)
			{
				ReplayKit.Discard ();
			}
			firstRun = false;
			// Recording starts with the microphone off. STARTED is sent later, from Update, once
			// ReplayKit reports that it is recording.
			ReplayKit.StartRecording (false);

			state = RecordingState.TRYING_TO_RECORD;
			if (Notified != null)
			{
				Notified (RecordingNotification.TRYING_TO_START);
			}
		}
	}   

	public void StopRecording()
	{
		ReplayKit.StopRecording ();
		recording = false;
		// When the video is not ready yet, the state stays in WAITING_FOR_VIDEO and Update shows
		// the preview when it appears.
		if(ReplayKit.recordingAvailable)
		{
			ReplayKit.Preview ();
			state = RecordingState.STOPPED;
			if (Notified != null)
			{
				Notified (RecordingNotification.STOPPED);
			}
		}
		else
		{
			state = RecordingState.WAITING_FOR_VIDEO;
		}
	}

	void Update()
	{
		if (state == RecordingState.TRYING_TO_RECORD && ReplayKit.isRecording) 
		{
			state = RecordingState.RECORDING;
			if (Notified != null)
			{
				Notified (RecordingNotification.STARTED);
			}
		}
		if (state == RecordingState.WAITING_FOR_VIDEO)
		{
			if (ReplayKit.recordingAvailable) 
			{
				ReplayKit.Preview ();
				state = RecordingState.STOPPED;
				if (Notified != null) 
				{
					Notified (RecordingNotification.STOPPED);
				}
			}
		}
	}
}
