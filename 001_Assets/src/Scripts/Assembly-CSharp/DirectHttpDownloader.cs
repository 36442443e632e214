/*
 * Queues file downloads and runs them one at a time per queue, as a coroutine on a component added
 * to App.instance's GameObject. init creates two such queues, main and scene, and must run before
 * they or cancelAllQueues are used. addFile enqueues a download unless the destination file
 * already exists. Update starts the highest-priority task when idle. The coroutine advances one
 * step per frame: connect, read headers, repeat on redirect, then read content until done or
 * error. After that it finishes the task and frees the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectHttpDownloader : MonoBehaviour
{
	/// <summary>
	/// Both stay null until init runs.
	/// </summary>
	private static DirectHttpDownloader __mainQueue;

	private static DirectHttpDownloader __sceneQueue;

	private List<DownloaderTask> _tasks = new List<DownloaderTask>();

	private DownloaderTask _activeTask;

	private Coroutine _activeCoroutine;

	public static DirectHttpDownloader mainQueue {
		get {
			return __mainQueue;
		}
	}

	public static DirectHttpDownloader sceneQueue {
		get {
			return __sceneQueue;
		}
	}

	/// <summary>
	/// Each queue is created only if it does not exist yet, so repeated calls add no extra
	/// components.
	/// </summary>
	public static void init()
	{
		if (__mainQueue == null) {
			__mainQueue = App.instance.gameObject.AddComponent<DirectHttpDownloader>();
		}
		if (__sceneQueue == null) {
			__sceneQueue = App.instance.gameObject.AddComponent<DirectHttpDownloader>();
		}
	}

	public static void cancelAllQueues()
	{
		__mainQueue.cancelAll();
		__sceneQueue.cancelAll();
	}

	public void addFile(string url, string destination, object tag, DownloadResultHandler resultHandler)
	{
		DownloaderTask downloaderTask = new DownloaderTask(url, destination, tag, resultHandler);
		// An existing file skips the download: the handler gets a success event for a task that
		// was never started.
		if (FileIO.isFileExists(destination)) {
			if (resultHandler != null) {
				DownloadingEvent obj = new DownloadingEvent {
					eventType = DownloadingEvent.EventType.finishedWithSuccess,
					task = downloaderTask
				};
				resultHandler(obj);
			}
		} else {
			addTask(downloaderTask);
		}
	}

	private void addTask(DownloaderTask task)
	{
		// Tasks are unique by destination; a second request for the same file adds its handlers to
		// the queued task, so one download answers both callers.
		DownloaderTask downloaderTask = _tasks.Find((DownloaderTask x) => x.getDestination() == task.getDestination());
		if (downloaderTask != null) {
			downloaderTask.addHandlersFromTask(task);
		} else {
			_tasks.Add(task);
		}
	}

	public bool isFileQueued(string destination)
	{
		return _tasks.FindIndex((DownloaderTask x) => x.getDestination() == destination) >= 0;
	}

	public bool isFileLoadingNow(string fullPath)
	{
		return _activeTask != null && _activeTask.getDestination() == fullPath;
	}

	/// <summary>
	/// Queued tasks include the active one, because it is removed from _tasks only when it
	/// finishes.
	/// </summary>
	public bool addResultHandlerToFile(string destination, DownloadResultHandler resultHandler)
	{
		DownloaderTask downloaderTask = _tasks.Find((DownloaderTask x) => x.getDestination() == destination);
		if (downloaderTask != null) {
			downloaderTask.addHandler(resultHandler);
			return true;
		}
		return false;
	}

	public void cancelAll()
	{
		_tasks.Clear();
		// Stopping the coroutine first prevents startDownload from reaching finish for a cancelled
		// task.
		if (_activeCoroutine != null) {
			StopCoroutine(_activeCoroutine);
			_activeCoroutine = null;
		}
		if (_activeTask != null) {
			_activeTask.cancel();
			_activeTask = null;
		}
	}

	private void Update()
	{
		// At most one task runs per queue; the next one is picked in the first Update after
		// _activeTask is cleared.
		if (!isDownoading()) {
			_activeTask = getNextTask();
			if (_activeTask != null) {
				_activeCoroutine = StartCoroutine(startDownload(_activeTask));
			}
		}
	}

	private IEnumerator startDownload(DownloaderTask t)
	{
		t.start();
		yield return null;
		do {
			if (!t.isError()) {
				t.connectToServer();
				yield return null;
			}
			if (!t.isError()) {
				t.loadHeaders();
				yield return null;
			}
		} while (t.isRedirect());
		while (!t.isError() && !t.isComplete()) {
			t.loadContent();
			yield return null;
		}
		// Runs after success or error alike; the task then leaves the queue.
		t.finish();
		_tasks.Remove(t);
		_activeTask = null;
		_activeCoroutine = null;
	}

	/// <summary>
	/// Picks the highest priority; because the comparison is strict, ties keep the earliest task,
	/// e.g. priorities [2,5,5] pick index 1.
	/// </summary>
	private DownloaderTask getNextTask()
	{
		if (_tasks.Count > 0) {
			DownloaderTask downloaderTask = _tasks[0];
			for (int i = 1; i < _tasks.Count; i++) {
				if (downloaderTask.priority() < _tasks[i].priority()) {
					downloaderTask = _tasks[i];
				}
			}
			return downloaderTask;
		}
		return null;
	}

	private bool isDownoading()
	{
		return _activeTask != null;
	}
}
