/*
 * Calls go in this order: start, connectToServer, loadHeaders. After a redirect, connectToServer
 * must run again, since loadHeaders only swaps _url. Otherwise loadContent repeats until
 * isComplete or isError, and finish places the file and tells every handler. Each step catches its
 * exceptions into _error rather than throwing, so callers poll isError.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;


public class DownloadingEvent
{
	public enum EventType { finishedWithSuccess, finishedWithError }

	public EventType eventType;
	public DownloaderTask task;
}

// One file fetched over HTTP in steps, one step a frame (DirectHttpDownloader drives them): connect, read the headers
// (following redirects), read the content a piece at a time into a temporary file, then move it to its destination.
public class DownloaderTask
{
	/// <summary>
	/// Each loadContent call copies at most 64 KB. A 1 MB file takes 16 reading steps plus one that
	/// reads 0 bytes and marks completion.
	/// </summary>
	private const int ChunkSize = 64 * 1024;
	/// <summary>
	/// Shared by all tasks. Redirects are off so loadHeaders sees the 3xx status and follows
	/// Location itself.
	/// </summary>
	private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

	public readonly object tag;

	/// <summary>
	/// Changes on each redirect, so failure messages name the last URL.
	/// </summary>
	private string _url;
	private readonly string _destination;
	/// <summary>
	/// A multicast delegate; every handler added, from here or merged from another task, gets the
	/// single finish event.
	/// </summary>
	private DownloadResultHandler _handlers;
	private System.Threading.Tasks.Task<HttpResponseMessage> _request;
	private HttpResponseMessage _response;
	private Stream _content;
	private Stream _file;
	private readonly byte[] _buffer = new byte[ChunkSize];
	private string _error;
	private bool _redirect;
	private bool _complete;

	public DownloaderTask(string url, string destination, object tag, DownloadResultHandler handler)
	{
		_url = url;
		_destination = destination;
		this.tag = tag;
		_handlers = handler;
	}

	private string temporaryFile
	{
		// Content goes to this file and replaces the destination only on success, so a failed
		// download leaves any older file in place.
		get { return _destination + ".part"; }
	}

	public string getDestination()
	{
		return _destination;
	}

	public void addHandlersFromTask(DownloaderTask task)
	{
		// Appends the other task's handlers as they are now; handlers added to it later are not
		// carried over.
		_handlers += task._handlers;
	}

	public void addHandler(DownloadResultHandler handler)
	{
		_handlers += handler;
	}

	// the more callers wait for a file, the sooner it is fetched
	public int priority()
	{
		// Counts invocation entries, so a handler added twice counts twice; three waiting callers
		// give 3.
		return _handlers == null ? 0 : _handlers.GetInvocationList().Length;
	}

	public void start()
	{
		// Clears the error and completion flags before a run.
		_error = null;
		_complete = false;
	}

	public void connectToServer()
	{
		_redirect = false;
		// Only sends the request; loadHeaders awaits it. ResponseHeadersRead lets headers arrive
		// before the body is read.
		_request = client.GetAsync(_url, HttpCompletionOption.ResponseHeadersRead);
	}

	public void loadHeaders()
	{
		try
		{
			// Result blocks until the headers arrive and rethrows a failed request as
			// AggregateException, whose message is stored.
			_response = _request.Result;
			int status = (int)_response.StatusCode;
			if (status >= 300 && status < 400 && _response.Headers.Location != null)
			{
				// A relative Location is resolved against the current URL.
				_url = new Uri(new Uri(_url), _response.Headers.Location).ToString();
				_redirect = true;
				_response.Dispose();
				return;
			}
			// Any other status, including a 3xx without Location, is an error; _response stays
			// open until finish or cancel closes it.
			if (_response.StatusCode != HttpStatusCode.OK)
			{
				_error = "HTTP " + status + " for " + _url;
				return;
			}
			string directory = Path.GetDirectoryName(_destination);
			if (!string.IsNullOrEmpty(directory) && !FileIO.isDirectoryExists(directory)) FileIO.CreateDirectory(directory);
			_content = _response.Content.ReadAsStreamAsync().Result;
			// Opening the .part file here gives a later failure a file to delete.
			_file = FileIO.openWrite(temporaryFile);
		}
		catch (Exception e)
		{
			_error = e.Message;
		}
	}

	public bool isRedirect()
	{
		// A redirect with an error recorded counts as an error.
		return _redirect && _error == null;
	}

	public bool isError()
	{
		return _error != null;
	}

	public bool isComplete()
	{
		return _complete;
	}

	public void loadContent()
	{
		try
		{
			// A short read is normal; only a read of 0 bytes marks the end.
			int read = _content.Read(_buffer, 0, _buffer.Length);
			if (read > 0) _file.Write(_buffer, 0, read);
			else _complete = true;
		}
		catch (Exception e)
		{
			_error = e.Message;
		}
	}

	public void finish()
	{
		// The .part file is closed before it is moved or deleted.
		close();
		if (_error == null)
		{
			if (FileIO.isFileExists(_destination)) FileIO.DeleteFile(_destination);
			FileIO.Move(temporaryFile, _destination);
		}
		else
		{
			Debug.LogWarning("download failed: " + _url + ": " + _error);
			if (FileIO.isFileExists(temporaryFile)) FileIO.DeleteFile(temporaryFile);
		}
		if (_handlers != null)
		{
			// Handlers run after the file is in place, so a success handler can read the
			// destination.
			_handlers(new DownloadingEvent
			{
				eventType = _error == null ? DownloadingEvent.EventType.finishedWithSuccess : DownloadingEvent.EventType.finishedWithError,
				task = this
			});
		}
	}

	public void cancel()
	{
		// Closes the streams and drops the partial file without calling any handler.
		close();
		if (FileIO.isFileExists(temporaryFile)) FileIO.DeleteFile(temporaryFile);
	}

	private void close()
	{
		if (_file != null) FileIO.closeWrite(_file);
		if (_content != null) _content.Dispose();
		if (_response != null) _response.Dispose();
		// Nulling the fields makes a second close do nothing.
		_file = null;
		_content = null;
		_response = null;
	}
}
