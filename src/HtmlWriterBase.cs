/*
 * Base class for HTML writers. It collects CSS rules in StyleBuffer, keyed by a derived class's
 * ComputeKey. It escapes text as named entities or numeric references, works out where the
 * stylesheet and image files go, saves images and reuses files for identical content, embeds
 * base64 image data into Header, and writes the doctype and head. Its methods share the rule list,
 * the image list and the image counter. ResolveOutputPaths must run before an external-stylesheet
 * WriteHead, ResolveImagePaths before SaveImage, and every GetImageId call before WriteHead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SautinSoft.Document.Drawing;

internal abstract class HtmlWriterBase
	{
		/// <summary>
		/// Not assigned by the constructor. A derived writer must set Document and Options first,
		/// because nearly every method reads Options.
		/// </summary>
		protected DocumentModel Document;
		protected ExportOptions2 Options;
		protected NumberFormatInfo PointFormat;
		protected NumberFormatInfo PreciseFormat;
		/// <summary>
		/// CSS rules built by GetImageId. WriteHead writes them inline, or SaveOutput writes them
		/// to a file or stream.
		/// </summary>
		protected TextBuffer StyleBuffer;
		/// <summary>
		/// Receives the prefix, extension and base64 data that WriteInlineImage emits.
		/// </summary>
		protected TextBuffer Header;
		protected Catalog catalog;
		/// <summary>
		/// Set by ResolveOutputPaths. FullPath is where SaveOutput writes the stylesheet, and
		/// RelativePath is the reference WriteHead puts in the link.
		/// </summary>
		protected string FullPath;
		protected string RelativePath;
		/// <summary>
		/// Set by ResolveImagePaths. imageDirectory is the disk folder for saved images, and
		/// imageUrlPrefix starts every URL that SaveImage returns.
		/// </summary>
		protected string imageDirectory;
		protected string imageUrlPrefix;
		/// <summary>
		/// File extensions for saved images. A format missing from this table gives a file name
		/// with no extension.
		/// </summary>
		private static Dictionary<PictureFormat, string> ImageExtensions = new Dictionary<PictureFormat, string>()
		{
			{
				PictureFormat.Jpeg,
				StringTable.GetString2(1267843348)
			},

			{
				PictureFormat.Gif,
				StringTable.GetString2(1267843329)
			},

			{
				PictureFormat.Png,
				StringTable.GetString2(1267843839)
			},

			{
				PictureFormat.Tiff,
				StringTable.GetString2(1267843829)
			},

			{
				PictureFormat.Emf,
				StringTable.GetString2(1267843810)
			},

			{
				PictureFormat.Wmf,
				StringTable.GetString2(1267843800)
			}
		};
		/// <summary>
		/// Numbers new image files. It grows only when a file is really written, so reused images
		/// do not use up a number.
		/// </summary>
		private int imageCounter;
		/// <summary>
		/// Maps each ComputeKey result to its class name, so formatting with the same key shares
		/// one class and one rule.
		/// </summary>
		private Dictionary<int, string> styleClasses;
		/// <summary>
		/// Maps each returned image URL to the bytes written there; SaveImage compares these bytes
		/// to find repeated images.
		/// </summary>
		private Dictionary<string, byte[]> savedImages;
		/// <summary>
		/// Must return equal keys for formatting that should share a CSS class. Different
		/// formatting with the same key would get the same class.
		/// </summary>
		protected abstract int ComputeKey(CharacterFormatting formatting, BindingHelper binding);
		protected abstract void WriteContent(TextBuffer buffer, CharacterFormatting formatting, BindingHelper binding);
		/// <summary>
		/// For ToString(provider) with the default general format only the decimal separator is
		/// used; NumberDecimalDigits affects only formats such as N and F.
		/// </summary>
		protected HtmlWriterBase()
		{
			this.PointFormat = new NumberFormatInfo();
			this.PointFormat.NumberDecimalDigits = 2;
			this.PointFormat.NumberDecimalSeparator = StringTable.GetString2(1267862275);
			this.PreciseFormat = new NumberFormatInfo();
			this.PreciseFormat.NumberDecimalDigits = 9;
			this.PreciseFormat.NumberDecimalSeparator = StringTable.GetString2(1267862275);
			this.catalog = new Catalog();
			this.styleClasses = new Dictionary<int, string>();
			this.savedImages = new Dictionary<string, byte[]>();
			this.StyleBuffer = new TextBuffer();
			this.Header = new TextBuffer();
			this.imageCounter = 0;
		}
		protected string FormatVector(Color2 color)
		{
			// Joins a prefix with the red, green and blue values, each formatted with the same
			// format string, in that order.
			string text = StringTable.GetString2(1267908391) + color.GetRed().ToString(StringTable.GetString2(1267843798)) + color.GetGreen().ToString(StringTable.GetString2(1267843798)) + color.GetBlue().ToString(StringTable.GetString2(1267843798));
			return text;
		}
		protected string FormatPoints(double points)
		{
			double num = (double)((int)(points * 20.0)) / 20.0;
			string text = num.ToString(this.PointFormat) + StringTable.GetString2(1267769293);
			return text;
		}
		protected string FormatPointsWith(double points, NumberFormatInfo format)
		{
			string text = points.ToString(format) + StringTable.GetString2(1267769293);
			return text;
		}
		protected string GetImageId(CharacterFormatting formatting, BindingHelper binding)
		{
			int key = this.ComputeKey(formatting, binding);
			string text;
			bool value = this.styleClasses.TryGetValue(key, out text);
			string result;
			if (value)
			{
				result = text;
			}
			else
			{
				text = StringTable.GetString2(1267764841) + (this.styleClasses.Count + 1).ToString();
				this.styleClasses.Add(key, text);
				this.StyleBuffer.Append(StringTable.GetString2(1267862275) + text);
				this.StyleBuffer.Append(StringTable.GetString2(1267900677));
				// The derived class writes the rule's declarations between the opening and closing
				// strings.
				this.WriteContent(this.StyleBuffer, formatting, binding);
				this.StyleBuffer.Append(StringTable.GetString2(1267794506));
				result = text;
			}
			return result;
		}
		protected void WriteEscapedChar(TextBuffer buffer, char character)
		{
			string entity;
			bool flag = character >= ' ' && character < 128;
			if (flag)
			{
				bool flag2 = HtmlEntities2.fif.TryGetValue((int)character, out entity);
				if (flag2)
				{
					buffer.Append('&');
					buffer.Append(entity);
					buffer.Append(';');
				}
				else
				{
					buffer.Append(character);
				}
			}
			else
			{
				bool flag3 = this.Options.alli();
				if (flag3)
				{
					bool flag4 = HtmlEntities2.fif.TryGetValue((int)character, out entity);
					if (flag4)
					{
						buffer.Append('&');
						buffer.Append(entity);
						buffer.Append(';');
					}
					else
					{
						int i = (int)character;
						buffer.Append('&');
						buffer.Append('#');
						buffer.Append(i.ToString());
						buffer.Append(';');
					}
				}
				else
				{
					bool flag5 = HtmlEntities2.fif.TryGetValue((int)character, out entity);
					if (flag5)
					{
						buffer.Append('&');
						buffer.Append(entity);
						buffer.Append(';');
					}
					else
					{
						buffer.Append(character);
					}
				}
			}
		}
		protected void WriteChars(TextBuffer buffer, char[] characters)
		{
			buffer.Append(new string(characters));
		}
		protected void WriteEscaped(TextBuffer buffer, string text)
		{
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				if (this.Options.alli() && char.IsSurrogatePair(text, i))
				{
					buffer.Append('&');
					buffer.Append('#');
					buffer.Append(char.ConvertToUtf32(text, i).ToString());
					buffer.Append(';');
					i++;
					continue;
				}
				this.WriteEscapedChar(buffer, array[i]);
			}
		}
		protected void WriteUnicodeEscaped(TextBuffer buffer, string text)
		{
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				char c = array[i];
				bool flag = c >= ' ' && c < 128;
				if (flag)
				{
					buffer.Append(c);
				}
				else
				{
					int i2 = (int)c;
					buffer.Append('\\');
					buffer.Append(i2.ToString(StringTable.GetString2(1267942975)));
					buffer.Append(' ');
				}
			}
		}
		protected void ResolveOutputPaths()
		{
			bool flag = string.IsNullOrWhiteSpace(this.Options.abrp());
			if (flag)
			{
				bool flag2 = string.IsNullOrWhiteSpace(this.Options.GetFileName());
				if (flag2)
				{
					// With no target path and no document file name, a random name is used for
					// both paths, so the file is written relative to the process's current
					// directory.
					this.RelativePath = (this.FullPath = Path.GetRandomFileName() + StringTable.GetString2(1267843789));
				}
				else
				{
					string text = Path.GetDirectoryName(this.Options.GetFileName());
					bool flag3 = string.IsNullOrWhiteSpace(text);
					if (flag3)
					{
						text = Directory.GetCurrentDirectory();
					}
					// Only reached when abrp is null or whitespace. Null puts the stylesheet in a
					// subfolder named after the document, linked as folder/name. Whitespace puts
					// it beside the document, linked by file name only.
					bool flag4 = this.Options.abrp() == null;
					if (flag4)
					{
						string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.Options.GetFileName());
						string text2 = fileNameWithoutExtension + StringTable.GetString2(1267843770);
						this.FullPath = Path.Combine(text, text2, Path.ChangeExtension(fileNameWithoutExtension, StringTable.GetString2(1267843765)));
						this.RelativePath = Path.Combine(text2, Path.GetFileName(this.FullPath));
					}
					else
					{
						this.FullPath = Path.ChangeExtension(this.Options.GetFileName(), StringTable.GetString2(1267843765));
						this.RelativePath = Path.GetFileName(this.FullPath);
					}
				}
			}
			else
			{
				// If abrp has no file-name part (for example, it ends with a separator), it is
				// treated as a folder. The file inside it is named after the document, or randomly
				// if there is no document name.
				this.FullPath = Path.GetFileName(this.Options.abrp());
				bool flag5 = string.IsNullOrWhiteSpace(this.FullPath);
				if (flag5)
				{
					bool flag6 = string.IsNullOrWhiteSpace(this.Options.GetFileName());
					if (flag6)
					{
						this.FullPath = Path.GetRandomFileName();
					}
					else
					{
						this.FullPath = Path.GetFileNameWithoutExtension(this.Options.GetFileName());
					}
					this.FullPath = Path.Combine(this.Options.abrp(), Path.ChangeExtension(this.FullPath, StringTable.GetString2(1267843765)));
				}
				else
				{
					this.FullPath = this.Options.abrp();
				}
				bool flag7 = Path.IsPathRooted(this.FullPath);
				if (flag7)
				{
					// A rooted path is linked by its absolute form.
					this.RelativePath = this.FullPath;
				}
				else
				{
					string text5;
					bool flag8 = string.IsNullOrWhiteSpace(this.Options.GetFileName());
					if (flag8)
					{
						text5 = string.Empty;
					}
					else
					{
						text5 = Path.GetDirectoryName(this.Options.GetFileName());
						bool flag9 = string.IsNullOrWhiteSpace(text5);
						if (flag9)
						{
							text5 = Directory.GetCurrentDirectory();
						}
					}
					// A relative path is kept as the link text and resolved for writing against
					// the document's folder. With no document file name the folder is empty, so
					// the path stays relative to the current directory.
					this.RelativePath = this.FullPath;
					this.FullPath = Path.Combine(text5, this.RelativePath);
				}
			}
		}
		protected void ResolveImagePaths()
		{
			bool flag = string.IsNullOrWhiteSpace(this.Options.abrq());
			string folder;
			if (flag)
			{
				bool flag2 = string.IsNullOrWhiteSpace(this.Options.GetFileName());
				if (flag2)
				{
					// Without a document file name, images are written to the current directory
					// and referenced by bare file name.
					this.imageDirectory = folder = string.Empty;
				}
				else
				{
					string text = Path.GetDirectoryName(this.Options.GetFileName());
					bool flag3 = string.IsNullOrWhiteSpace(text);
					if (flag3)
					{
						text = Directory.GetCurrentDirectory();
					}
					bool flag4 = this.Options.abrq() == null;
					if (flag4)
					{
						string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.Options.GetFileName());
						folder = fileNameWithoutExtension + StringTable.GetString2(1267843770);
						this.imageDirectory = Path.Combine(text, folder);
					}
					else
					{
						folder = string.Empty;
						this.imageDirectory = text;
					}
				}
			}
			else
			{
				bool flag5 = Path.IsPathRooted(this.Options.abrq());
				if (flag5)
				{
					this.imageDirectory = (folder = this.Options.abrq());
				}
				else
				{
					string text5 = null;
					bool flag6 = !string.IsNullOrWhiteSpace(this.Options.GetFileName());
					if (flag6)
					{
						text5 = Path.GetDirectoryName(this.Options.GetFileName());
					}
					bool flag7 = string.IsNullOrWhiteSpace(text5);
					if (flag7)
					{
						text5 = Directory.GetCurrentDirectory();
					}
					folder = this.Options.abrq();
					this.imageDirectory = Path.Combine(text5, folder);
				}
			}
			// A null abrr uses the folder as the prefix. Whitespace gives bare file names. Any
			// other value is used as the prefix exactly as given.
			bool flag8 = this.Options.abrr() == null;
			if (flag8)
			{
				this.imageUrlPrefix = folder;
			}
			else
			{
				bool flag9 = string.IsNullOrWhiteSpace(this.Options.abrr());
				if (flag9)
				{
					this.imageUrlPrefix = string.Empty;
				}
				else
				{
					this.imageUrlPrefix = this.Options.abrr();
				}
			}
		}
		protected void SaveOutput()
		{
			bool flag = this.Options.allb() != null;
			if (flag)
			{
				StreamWriter streamWriter = new StreamWriter(this.Options.allb(), this.Options.GetEncoding());
				try
				{
					streamWriter.Write(this.StyleBuffer.GetBuffer(), 0, this.StyleBuffer.GetLength());
				}
				finally
				{
					streamWriter.Flush();
					bool flag2 = !this.Options.allc();
					if (flag2)
					{
						this.Options.allb().Dispose();
					}
				}
			}
			else
			{
				string directoryName = Path.GetDirectoryName(this.FullPath);
				bool flag3 = !string.IsNullOrWhiteSpace(directoryName) && !Directory.Exists(directoryName);
				if (flag3)
				{
					Directory.CreateDirectory(directoryName);
				}
				using (FileStream fileStream = File.Create(this.FullPath))
				{
					using (StreamWriter streamWriter2 = new StreamWriter(fileStream, this.Options.GetEncoding()))
					{
						streamWriter2.Write(this.StyleBuffer.GetBuffer(), 0, this.StyleBuffer.GetLength());
					}
				}
			}
		}
		protected string SaveImage(Stream stream, ShapeBase2 shape, PictureFormat format, PictureData picture)
		{
			Stream memoryStream = stream;
			bool flag = picture != null && format != PictureFormat.Png && !(format == PictureFormat.Jpeg);
			if (flag)
			{
				bool flag2 = picture.GetModified() || this.Options.allf() == ExportOptions2.ImageMode.Jpeg;
				if (flag2)
				{
					picture.ConvertToJpeg(this.Options.alle());
					format = PictureFormat.Jpeg;
					memoryStream = picture.OpenStream();
				}
				else
				{
					picture.ResizeToPng(picture.GetImageSize());
					format = PictureFormat.Png;
					memoryStream = picture.OpenStream();
				}
			}
			bool flag3 = this.savedImages.Count > 0;
			if (flag3)
			{
				// Content matching compares the length first and then every byte. The cast means
				// both the stream passed in and any converted stream must be a MemoryStream.
				KeyValuePair<string, byte[]> keyValuePair = this.savedImages.FirstOrDefault(delegate(KeyValuePair<string, byte[]> entry)
				{
					bool sameLength = memoryStream.Length == (long)entry.Value.Length;
					if (!sameLength)
					{
						return false;
					}
					return entry.Value.SequenceEqual(((MemoryStream)memoryStream).ToArray());
				});
				bool flag4 = !string.IsNullOrEmpty(keyValuePair.Key);
				if (flag4)
				{
					return keyValuePair.Key;
				}
			}
			this.imageCounter++;
			// The name is a prefix plus the counter, joined with the extension when the format has
			// one.
			string str = StringTable.GetString2(1267942518) + this.imageCounter.ToString();
			string value2;
			bool flag5 = ImageExtensions.TryGetValue(format, out value2);
			if (flag5)
			{
				str = str + StringTable.GetString2(1267862275) + value2;
			}
			bool flag6 = this.Options.alld() != null;
			if (flag6)
			{
				// An optional callback may rename the file through the caption and supply a
				// replacement stream. The replacement is used only when the original stream is
				// non-empty, and is disposed unless the context reports ready.
				PictureImportContext context = new PictureImportContext(this.Document, shape);
				context.SetCaption(str);
				context.SetStream(memoryStream);
				context.SetFormat(format);
				this.Options.alld().Serialize(context);
				str = context.GetCaption();
				bool flag7 = context.GetStream() != null;
				if (flag7)
				{
					try
					{
						bool flag8 = memoryStream.Length > 0L;
						if (flag8)
						{
							context.SetPageIndex((int)memoryStream.Length);
							memoryStream.Dispose();
							byte[] array = ((MemoryStream)context.GetStream()).ToArray();
							memoryStream = new MemoryStream(array);
						}
					}
					finally
					{
						context.GetStream().Flush();
						bool flag9 = !context.GetIsReady();
						if (flag9)
						{
							context.GetStream().Dispose();
						}
					}
				}
			}
			bool flag10 = !string.IsNullOrWhiteSpace(this.imageDirectory) && !Directory.Exists(this.imageDirectory);
			if (flag10)
			{
				Directory.CreateDirectory(this.imageDirectory);
			}
			byte[] array2 = ((MemoryStream)memoryStream).ToArray();
			string path = Path.Combine(this.imageDirectory, str);
			File.WriteAllBytes(path, array2);
			// Backslashes become forward slashes, so URLs built on Windows paths stay valid in
			// HTML.
			string result = Path.Combine(this.imageUrlPrefix, str).Replace('\\', '/');
			this.savedImages.Add(result, array2);
			return result;
		}
		protected void WriteInlineImage(Stream stream, PictureFormat format)
		{
			this.Header.Append(StringTable.GetString2(1267843747));
			string value;
			ImageExtensions.TryGetValue(format, out value);
			bool flag = this.Options.alld() != null;
			if (flag)
			{
				PictureImportContext context = new PictureImportContext(this.Document, null);
				context.SetCaption(StringTable.GetString2(1267843729) + value);
				context.SetStream(stream);
				context.SetFormat(format);
				this.Options.alld().Serialize(context);
				// The callback can change the extension through the extension of the caption it
				// returns. The leading dot is removed.
				value = Path.GetExtension(context.GetCaption()).TrimStart(new char[]
				{
					'.'
				});
				bool flag2 = context.GetStream() != null;
				if (flag2)
				{
					try
					{
						bool flag3 = stream.Length > 0L;
						if (flag3)
						{
							stream.Dispose();
							stream = new MemoryStream(((MemoryStream)context.GetStream()).ToArray());
						}
					}
					finally
					{
						context.GetStream().Flush();
						// The context stream is not disposed when it is the same object now used
						// as stream.
						bool flag4 = !context.GetIsReady() && context.GetStream() != stream;
						if (flag4)
						{
							context.GetStream().Dispose();
						}
					}
				}
			}
			this.Header.Append(value);
			this.Header.Append(StringTable.GetString2(1267843725));
			bool flag5 = stream.Length > 0L;
			if (flag5)
			{
				// Reads from the start so data is not lost when the callback left the position
				// elsewhere.
				stream.Seek(0L, SeekOrigin.Begin);
				byte[] array = new byte[stream.Length];
				stream.Read(array, 0, array.Length);
				this.Header.Append(Convert.ToBase64String(array, 0, array.Length, Base64FormattingOptions.InsertLineBreaks));
			}
		}
		protected void WriteDocType(StreamWriter writer)
		{
			switch (this.Options.alkz())
			{
			case DocType.Html5:
				writer.Write(StringTable.GetString2(1267843710));
				break;
			case DocType.Xhtml:
				writer.Write(StringTable.GetString2(1267843640));
				break;
			case DocType.Html4:
				writer.Write(StringTable.GetString2(1267844082));
				break;
			default:
				writer.Write(StringTable.GetString2(1267844068));
				break;
			}
		}
		protected void WriteHead(StreamWriter writer, string title)
		{
			writer.Write(StringTable.GetString2(1267843940));
			writer.Write(StringTable.GetString2(1267843915));
			writer.Write(StringTable.GetString2(1267843844));
			string text;
			string value;
			string text2;
			MetaProvider.sqa(out text, out value, out text2);
			// string.Format still reads braces in the joined text even with no arguments, so a
			// lone brace there would throw FormatException.
			writer.Write(StringTable.GetString2(1267846335) + string.Format(text + StringTable.GetString2(1267884061) + value, new object[0]) + StringTable.GetString2(1267794655));
			bool flag = !string.IsNullOrWhiteSpace(title);
			if (flag)
			{
				writer.Write(StringTable.GetString2(1267846295));
				TextBuffer titleBuffer = new TextBuffer();
				// The title is escaped by the same rules as body text before it is written.
				this.WriteEscaped(titleBuffer, title);
				writer.Write(titleBuffer.GetBuffer(), 0, titleBuffer.GetLength());
				writer.Write(StringTable.GetString2(1267846278));
			}
			bool flag2 = this.StyleBuffer.GetLength() > 0;
			if (flag2)
			{
				bool flag3 = this.Options.GetStyleMode() == OutputMode.ExternalStyleSheet;
				if (flag3)
				{
					// In external mode the stylesheet is saved first and then linked through
					// RelativePath, which ResolveOutputPaths must already have set.
					this.SaveOutput();
					writer.Write(StringTable.GetString2(1267846263) + this.RelativePath + StringTable.GetString2(1267846233));
				}
				else
				{
					writer.Write(StringTable.GetString2(1267846177));
					writer.Write(this.StyleBuffer.GetBuffer(), 0, this.StyleBuffer.GetLength());
					writer.Write(StringTable.GetString2(1267846167));
				}
			}
			writer.Write(StringTable.GetString2(1267846144));
		}
	}
