/// <summary>
/// Progress is MaxProgress minus the Android items still queued before removal, e.g. 10 and 3 give
/// 7; a failed Android save still deletes its slot.
/// </summary>
public class ImageQueueDrainer{public static ObjectList ImageQueue=new ObjectList("SaveImageRMS.vecSaveImage");public static ObjectList AndroidImageQueue=new ObjectList("SaveImageRMS.vecSaveImageAndroid");public static void DrainImageQueues15(){while(ImageQueue.CountNullSafe()>0||AndroidImageQueue.CountNullSafe()>0){try{if(ImageQueue.CountNullSafe()>0){DataRecord record=(DataRecord)ImageQueue.LookupAt(0);ImageResources.SaveSubImageFile(record.Payload,record.RecordId);ImageQueue.DeleteSlot(0);}if(AndroidImageQueue.CountNullSafe()>0){try{LobbyPanel.CurrentProgress=LobbyPanel.MaxProgress-AndroidImageQueue.CountNullSafe();DataRecord androidRecord=(DataRecord)AndroidImageQueue.LookupAt(0);ImageResources.SaveMainImageFile(androidRecord.Payload,androidRecord.Label);}catch(System.Exception ){}AndroidImageQueue.DeleteSlot(0);}}catch(System.Exception ){}}}
	private static System.Threading.Thread drainThread;

	/// <summary>
	/// GameClient makes one drainer at start-up; from then on the queued pictures are saved in the
	/// background.
	/// </summary>
	public ImageQueueDrainer() { ScheduleImageDrain02(); }

	/// <summary>
	/// Starts (once) the worker thread that keeps draining both image queues into storage, so the
	/// loading screens keep drawing their progress meanwhile. Session calls from the worker are
	/// served by DialogService.Update on the main thread.
	/// </summary>
	public void ScheduleImageDrain02()
	{
		if (drainThread != null)
		{
			return;
		}
		drainThread = new System.Threading.Thread(delegate()
		{
			while (true)
			{
				DrainImageQueues15();
				System.Threading.Thread.Sleep(100);
			}
		});
		drainThread.IsBackground = true;
		drainThread.Start();
	}
}
