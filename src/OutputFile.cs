/*
 * Holds output state tied to one DocumentModel: a text value, an optional stream and a flag, each
 * with a plain getter and setter. The owner is fixed at construction, and the other three start as
 * an empty string, null and false.
 */
using System;
using System.IO;

internal sealed class OutputFile
{
	private DocumentModel owner;

	private string text;

	private Stream stream;

	private bool flag;


	internal OutputFile(DocumentModel owner)
	{
		this.owner = owner;
		this.SetText(string.Empty);
		this.SetStream(null);
		this.SetFlag(false);
	}

	public DocumentModel GetOwner()
	{
		DocumentModel value = this.owner;
		return value;

	}

	public String GetText()
	{
		String value = this.text;
		return value;
	}

	public void SetText(String value)
	{
		this.text = value;
	}

	public Stream GetStream()
	{
		Stream value = this.stream;
		return value;
	}

	public void SetStream(Stream value)
	{
		this.stream = value;
	}

	public bool GetFlag()
	{
		bool value = this.flag;
		return value;
	}

	public void SetFlag(bool value)
	{
		this.flag = value;
	}
}
