/*
 * Public entry points that save the converter's output to files and turn bytes, streams or strings
 * into converted text, plus helpers for buffers, spacing and file-kind detection. Parsing from
 * bytes, streams and strings ends in ParseTextWithErrors. It first builds header and footer
 * buffers from the request settings, then converts the main text with them. Exceptions raised
 * while converting are added to GetErrors() instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.Http;

internal sealed partial class RtfConverter
{
	public bool SaveBinary(String path)
	{
		byte[] data = aiqd();
		// When aiqd yields null, nothing is written and false is returned.
		if (data == null)
		{
			return false;
		}
		File.WriteAllBytes(path, data);
		return true;
	}

	public String GetTextOrNull()
	{
		// Both null and an empty LastError give null.
		return String.IsNullOrEmpty(LastError) ? null : LastError;
	}

	public bool SaveText(String path)
	{
		// Only null skips writing; an empty LastError still creates an empty file.
		if (LastError == null)
		{
			return false;
		}
		File.WriteAllText(path, LastError);
		return true;
	}

	public String ParseBytes(byte[] data)
	{
		// Bytes are decoded as UTF-8; null input gives an empty string, not null.
		return data != null ? ParseText(Encoding.UTF8.GetString(data)) : String.Empty;
	}

	public String ParseStream(MemoryStream stream)
	{
		return stream != null ? ParseBytes(stream.ToArray()) : String.Empty;
	}

	public String ParseText(String text)
	{
		return ParseTextWithErrors(text, null);
	}

	public String ParseTextWithErrors(String text, List<CachedItem> errors)
	{
		TextBuffer2 header = new TextBuffer2();
		TextBuffer2 footer = new TextBuffer2();
		ConversionMode headerMode = ConversionMode.None;
		ConversionMode footerMode = ConversionMode.None;
		TextBuffer2 empty = new TextBuffer2();
		String part = String.Empty;
		// nga fills part and headerMode by reference; part is reused for the footer below.
		GetRequestSettings().airu().nga(ref part, ref headerMode);
		if (headerMode != ConversionMode.None)
		{
			if (headerMode == ConversionMode.Raw)
			{
				header.wsw(part);
			}
			else if (headerMode == ConversionMode.Convert)
			{
				try
				{
					IsRunning = true;
					// Header and footer are converted with the same empty buffer as both of their
					// own header and footer.
					header.wsw(neu(part, errors, empty, empty));
				}
				catch (Exception e)
				{
					GetErrors().Add(e);
				}
			}
		}
		GetRequestSettings().ngx().nga(ref part, ref footerMode);
		if (footerMode != ConversionMode.None)
		{
			if (footerMode == ConversionMode.Raw)
			{
				footer.wsw(part);
			}
			else if (footerMode == ConversionMode.Convert)
			{
				try
				{
					IsRunning = true;
					footer.wsw(neu(part, errors, empty, empty));
				}
				catch (Exception e)
				{
					GetErrors().Add(e);
				}
			}
		}
		try
		{
			// IsRunning is true while the header and footer are converted and false for the main
			// text.
			IsRunning = false;
			String b = neu(text, errors, header, footer);
			return b;
		}
		catch (Exception e)
		{
			GetErrors().Add(e);
			_ = e.Message;
			// A failed main conversion returns an empty string; its exception is kept in
			// GetErrors().
			return String.Empty;
		}
	}

	static String RoundTripUtf7(string text)
	{
		// The text is encoded with the encoding named by the string table, and those bytes are
		// then decoded as UTF-7.
		Encoding source = Encoding.GetEncoding(StringTable.GetString2(1267853734));
		Encoding target = Encoding.UTF7;
		byte[] bytes = source.GetBytes(text);
		string result = target.GetString(bytes);

		return result;
	}

	void ReplaceSeparators(TextBuffer2 buffer)
	{
		// Only the first wsu bytes are scanned; for example "a.b c" becomes "a_b_c".
		for (int i = 0; i < buffer.wsu; i++)
		{
			if (buffer.wst[i] == '.' || buffer.wst[i] == ' ' || buffer.wst[i] == ',' || buffer.wst[i] == ':' || buffer.wst[i] == ';')
			{
				buffer.wst[i] = (byte)'_';
			}
		}
	}

	void ApplyOffsets(int spacing, int after, ref ShapeFormat format)
	{
		// Any value other than -1 from Credentials.airt() overrides both arguments; for example 0
		// sets both fields to 0.
		if (Credentials.airt() != -1)
		{
			format.lineSpacing = Credentials.airt();
			format.spaceAfter = Credentials.airt();
		}
		else
		{
			format.lineSpacing = spacing;
			format.spaceAfter = after;
		}
	}

	internal static CompressionLevel DetectFormat(String path)
	{
		CompressionLevel result;
		using (FileStream stream = File.OpenRead(path))
		{
			DocumentReader reader = new DocumentReader();
			reader.__n7db8af5dafe7c61ac938d9fe(stream);
			reader.__nffe46a57593ba4f42f9c3f22();
			// A null kind, or one that matches none of the entries, gives
			// CompressionLevel.Default.
			if (reader.__n7db8af5dafe7c61ac938d9fe() != null)
			{
				string kind = reader.__n7db8af5dafe7c61ac938d9fe();
				if (kind == StringTable.GetString2(1267853716))
				{
					result = CompressionLevel.Fastest;
				}
				else if (kind == StringTable.GetString2(1267795130))
				{
					result = CompressionLevel.Maximum;
				}
				else if (kind == StringTable.GetString2(1267853696))
				{
					result = CompressionLevel.Fast;
				}
				else if (kind == StringTable.GetString2(1267853685))
				{
					result = CompressionLevel.High;
				}
				else if (kind == StringTable.GetString2(1267853658))
				{
					result = CompressionLevel.Normal;
				}
				else if (kind == StringTable.GetString2(1267853647))
				{
					result = CompressionLevel.Store;
				}
				else
				{
					result = CompressionLevel.Default;
				}
			}
			else
			{
				result = CompressionLevel.Default;
			}
		}
		return result;
	}
}
