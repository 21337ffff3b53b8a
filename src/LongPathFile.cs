/*
 * Wraps file and directory operations so that paths can be longer than the limit the managed
 * System.IO calls are used for. Most methods first pass the path through NormalizePath. If the
 * normalized string is shorter than 248 characters, they call the matching System.IO member.
 * Otherwise ToExtendedPath adds a long-path prefix and a NativeMethods function is called. Native
 * failures mostly surface as Win32Exception built from the last error, while a few helpers log and
 * return false or null. The only shared state is the NetworkPrefix string, read once when the type
 * is initialized.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

public static class LongPathFile
{
	/// <summary>
	/// Joins child onto path by normalizing both, trimming separators from the ends and putting
	/// exactly one separator between them. The trim also removes leading separators. So afterwards
	/// the network prefix is put back when path began with it and the result no longer does, and
	/// the Unix root is put back as well.
	/// </summary>
	public static string Combine(string path, string child)
	{
		string root = NormalizePath(path).Trim(System.IO.Path.DirectorySeparatorChar);
		string combined = NormalizePath(root + System.IO.Path.DirectorySeparatorChar + child).Trim(System.IO.Path.DirectorySeparatorChar);
		if (path.StartsWith(NetworkPrefix))
		{
			if (combined.StartsWith(NetworkPrefix) == false) { combined = combined.Insert(0, NetworkPrefix); }
		}
		if (System.IO.Path.DirectorySeparatorChar == '/' && path.StartsWith("/")) { combined = "/" + combined; } // keep the root of Unix paths (Mono)
		return combined;
	}

	/// <summary>
	/// Below 248 characters System.IO does the work. Above that, the directory is the text before
	/// the last separator.
	/// </summary>
	public static string GetDirectoryName(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Path.GetDirectoryName(normalized); }

		int lastIndexOf = normalized.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
		// No separator, or one only at index 0, means there is no parent to return. This is logged
		// and null comes back, so callers looping upward stop here.
		if (lastIndexOf <= 0)
		{
			Logger.LogError(ResourceStrings.GetString(170042));
			return null;
		}
		return normalized.Substring(0, lastIndexOf);
	}

	/// <summary>
	/// Checks whether the directory exists or can be created, creating missing parents on the way.
	/// </summary>
	/// <param name="path">Folder path.</param>
	/// <returns>true if the directory exists or was created.</returns>
	public static bool CanCreateDirectory(string path)
	{
		try
		{
			if (DirectoryExists(path))
			{
				return true;
			}

			if (CreateDirectory(path))
			{
				return true;
			}

			// Direct creation failed, so the parent is created first by recursing on the text
			// before the last separator, and then this path is tried again. The recursion ends
			// with false once no separator remains past index 0.
			int separatorIndex = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			if (separatorIndex <= 0) { return false; }
			return CanCreateDirectory(path.Substring(0, separatorIndex)) && CreateDirectory(path);
		}
		catch (System.IO.IOException e)
		{
			// Only IOException is logged and turned into false. Any other exception reaches the
			// caller.
			Logger.LogError(ResourceStrings.GetString(171933) + e.ToString());
		}
		return false;
	}

	public static bool CreateDirectory(string path)
	{
		string normalized = NormalizePath(path);
		if (DirectoryExists(normalized)) { return true; }
		// Directory.CreateDirectory either returns an object or throws, so this branch returns
		// true or throws. Only the native branch can return false.
		if (normalized.Length < 248) { return System.IO.Directory.CreateDirectory(normalized) != null; }

		return NativeMethods.CreateDirectory(ToExtendedPath(normalized), System.IntPtr.Zero);
	}

	public static bool DirectoryExists(string path)
	{
		if (string.IsNullOrEmpty(path)) { return false; }
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Directory.Exists(normalized); }
		uint attribute = NativeMethods.GetFileAttributes(ToExtendedPath(normalized));
		// uint.MaxValue is the failure value of GetFileAttributes, so a missing or unreachable
		// path counts as not existing rather than as having every attribute bit set.
		return (uint.MaxValue != attribute) && ((attribute & (uint)System.IO.FileAttributes.Directory) != 0);
	}

	public static bool FileExists(string path)
	{
		if (string.IsNullOrEmpty(path)) { return false; }
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.File.Exists(normalized); }
		uint attribute = NativeMethods.GetFileAttributes(ToExtendedPath(normalized));

		// Anything that exists and lacks the Directory bit counts as a file, including other
		// special entries.
		return (uint.MaxValue != attribute) && ((attribute & (uint)System.IO.FileAttributes.Directory) == 0);
	}

	public static bool IsDirectory(string path)
	{
		try
		{
			string normalized = NormalizePath(path);
			// File.GetAttributes throws for a missing path, and that exception lands in the catch
			// blocks below instead of giving false directly.
			if (normalized.Length < 248) { return (System.IO.File.GetAttributes(normalized) & System.IO.FileAttributes.Directory) > 0; }

			uint attribute = NativeMethods.GetFileAttributes(ToExtendedPath(normalized));
			return (uint.MaxValue != attribute) && ((attribute & (uint)System.IO.FileAttributes.Directory) != 0);
		}
		catch (System.ArgumentException)
		{
			// A malformed path gives false without any log entry.
			return false;
		}
		catch (System.Exception e)
		{
			// Any other failure, such as a missing path on the short branch, is logged as a
			// warning and treated as not a directory.
			Logger.LogWarning(ResourceStrings.GetString(171994) + e?.ToString());
			return false;
		}
	}

	public static bool IsLongPath(string path)
	{
		// Tests only for the network prefix, not the length. ToExtendedPath and GetAbsolutePath
		// rely on this check to recognize network paths.
		return path.StartsWith(NetworkPrefix);
	}

	public static bool IsDrivePath(string path)
	{
		// True for a letter, a colon and a backslash as the first three characters, for example
		// "D:\data". The indexes are read directly, so the path must have at least three
		// characters.
		return char.IsLetter(path[0]) && ':' == path[1] && '\\' == path[2];
	}

	public static string[] GetFiles(string path)
	{
		// Each entry costs an extra attribute lookup through IsDirectory. Entries whose attributes
		// cannot be read also land here, because IsDirectory returns false for them.
		return GetAllEntries(path).Where(entry => false == IsDirectory(entry)).ToArray();
	}

	public static string[] GetDirectories(string path)
	{
		return GetAllEntries(path).Where(IsDirectory).ToArray();
	}

	/// <summary>
	/// Lists every entry using the search pattern held in the resources.
	/// </summary>
	public static string[] GetAllEntries(string path)
	{
		return GetEntries(path, ResourceStrings.GetString(171824));
	}

	public static string[] GetEntries(string path, string pattern)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Directory.GetFileSystemEntries(normalized, pattern); }
		string searchRoot = normalized;
		NativeMethods.FindData findData;
		NativeMethods.SafeFindHandle findHandle;
		// The search string is the directory, a separator and the pattern, in extended form.
		// FindFirstFile hands back the first match in findData together with the handle.
		findHandle = NativeMethods.FindFirstFile(ToExtendedPath(searchRoot + System.IO.Path.DirectorySeparatorChar + pattern), out findData);
		// This throw happens before the try block, so there is no open handle to close.
		if (findHandle.IsInvalid) { throw new System.ComponentModel.Win32Exception(); }
		List<string> entries;
		entries = new List<string>();
		try
		{
			do
			{
				// Two names taken from the resources are skipped. Every other name is joined onto
				// the normalized directory, so the results are full paths like those on the
				// managed branch.
				if ((findData.FileName.Equals(ResourceStrings.GetString(167859)) == false) && (findData.FileName.Equals(ResourceStrings.GetString(167844)) == false))
				{
					entries.Add(normalized + System.IO.Path.DirectorySeparatorChar + findData.FileName);
				}
			}
			while (NativeMethods.FindNextFile(findHandle, out findData));
			// Once FindNextFile returns false, a last error of 0 or 18 ends the listing normally.
			// Any other positive code throws, and the finally block still closes the handle.
			int error = Marshal.GetLastWin32Error();
			if (error > 0 && 18 != error) { throw new System.ComponentModel.Win32Exception(error); }
		}
		finally
		{
			findHandle.Close();
		}
		return entries.ToArray();
	}

	/// <summary>
	/// One directory entry as filled in by GetEntryInfos from either a FileSystemInfo or the native
	/// find data. On the managed branch Length stays 0 for directories.
	/// </summary>
	internal struct EntryInfo
	{
		public string Name;

		public System.IO.FileAttributes Attributes;

		public long Length;

		public System.DateTime LastWriteTime;
	}

	internal static EntryInfo[] GetEntryInfos(string path, string pattern)
	{
		string normalized = NormalizePath(path);
		List<EntryInfo> entries = new List<EntryInfo>();
		if (normalized.Length < 248)
		{
			// GetFileSystemInfos returns files and directories together, and only the FileInfo
			// ones carry a length.
			System.IO.FileSystemInfo[] infos = new System.IO.DirectoryInfo(normalized).GetFileSystemInfos(pattern);
			for (int index = 0; index < infos.Length; index++)
			{
				System.IO.FileSystemInfo info = infos[index];
				System.IO.FileInfo fileInfo = info as System.IO.FileInfo;
				entries.Add(new EntryInfo
				{
					Name = info.Name,
					Attributes = info.Attributes,
					Length = (fileInfo != null ? fileInfo.Length : 0),
					LastWriteTime = info.LastWriteTime,
				});
			}

			return entries.ToArray();
		}

		NativeMethods.FindData findData;
		NativeMethods.SafeFindHandle findHandle = NativeMethods.FindFirstFile(ToExtendedPath(normalized + System.IO.Path.DirectorySeparatorChar + pattern), out findData);
		try
		{
			// Unlike GetEntries, this check sits inside the try, so the finally block disposes the
			// handle even on this failure.
			if (findHandle.IsInvalid) { throw new System.ComponentModel.Win32Exception(); }
			do
			{
				if ((findData.FileName != ResourceStrings.GetString(167883)) && (findData.FileName != ResourceStrings.GetString(167881)))
				{
					// Size and write time are rebuilt from high and low 32-bit halves. Casting
					// each half through uint keeps a low half with its top bit set from
					// sign-extending: high 1 and low 0x80000000 give 0x180000000, or 6442450944.
					// FromFileTime returns local time.
					entries.Add(new EntryInfo
					{
						Name = findData.FileName,
						Attributes = (System.IO.FileAttributes)findData.FileAttributes,
						Length = ((long)(uint)findData.FileSizeHigh << 32) | (uint)findData.FileSizeLow,
						LastWriteTime = System.DateTime.FromFileTime(((long)(uint)findData.LastWriteTimeHigh << 32) | (uint)findData.LastWriteTimeLow),
					});
				}
			}
			while (NativeMethods.FindNextFile(findHandle, out findData));
			// As in GetEntries, a last error of 0 or 18 ends the enumeration normally, and any
			// other positive code throws.
			int error = Marshal.GetLastWin32Error();
			if (error > 0 && 18 != error) { throw new System.ComponentModel.Win32Exception(error); }
		}
		finally
		{
			if (findHandle != null)
			{
				findHandle.Dispose();
			}
		}
		return entries.ToArray();
	}

	/// <summary>
	/// Checks whether an existing file lies below a folder that is a reparse point.
	/// </summary>
	/// <param name="path">Path of the file.</param>
	/// <returns>true if one of the parent folders is a reparse point.</returns>
	public static bool IsInReparsePoint(string path)
	{
		// Walks upward from the file's directory through GetDirectoryName until it yields null or
		// an empty string. It returns true at the first ancestor carrying the ReparsePoint
		// attribute. Each check also requires FileExists(path), so a missing file gives false
		// after the walk.
		string directory = GetDirectoryName(path);
		while (!string.IsNullOrEmpty(directory))
		{
			if (FileExists(path))
			{
				if ((GetAttributes(directory) & System.IO.FileAttributes.ReparsePoint) != 0) { return true; }
			}

			directory = GetDirectoryName(directory);
		}
		return false;
	}

	public static string GetExtension(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Path.GetExtension(normalized); }

		int dotIndex = normalized.LastIndexOf('.');
		// There is no extension when there is no dot, when the dot is at index 0, or when the last
		// dot lies before the last separator, as with a dot in a folder name. Otherwise the result
		// includes the dot, so "...\name.txt" gives ".txt".
		if (dotIndex <= 0 || dotIndex < normalized.LastIndexOf(System.IO.Path.DirectorySeparatorChar)) { return string.Empty; }
		return normalized.Substring(dotIndex, normalized.Length - dotIndex);
	}

	public static string GetFileName(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Path.GetFileName(normalized); }

		int separatorIndex = normalized.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
		// With no separator past index 0 there is no name to cut out, so this is logged and null
		// is returned.
		if (separatorIndex <= 0) { Logger.LogWarning(ResourceStrings.GetString(167622)); return null; }
		return normalized.Substring(separatorIndex + 1, normalized.Length - separatorIndex - 1);
	}

	public static string GetFileNameWithoutExtension(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.Path.GetFileNameWithoutExtension(normalized); }

		string fileName = GetFileName(normalized);
		int dotIndex = fileName.LastIndexOf('.');
		// A dot at index 0 keeps the whole name, so ".config" stays ".config".
		if (dotIndex <= 0) { return fileName; }
		return fileName.Substring(0, dotIndex);
	}

	public static string GetAbsolutePath(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248)
		{
			return System.IO.Path.GetFullPath(normalized);
		}
		else
		{
			// Rooted paths and network paths are returned as they are. Any other long relative
			// path is joined onto the current directory through Combine.
			if (System.IO.Path.IsPathRooted(normalized) || IsLongPath(normalized)) { return normalized; }
			return NormalizePath(LongPathFile.Combine(NormalizePath(System.IO.Directory.GetCurrentDirectory()), normalized));
		}
	}

	public static long GetFileLength(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return new System.IO.FileInfo(normalized).Length; }

		Microsoft.Win32.SafeHandles.SafeFileHandle handle;
		// The file is opened for reading with FileShare.Read, so the open fails while another
		// handle already has write access.
		handle = NativeMethods.CreateFile(ToExtendedPath(normalized), NativeMethods.FileAccess.Read, System.IO.FileShare.Read, System.IntPtr.Zero, System.IO.FileMode.Open, System.IO.FileAttributes.Normal, System.IntPtr.Zero);
		try
		{
			if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(167540)); }

			long result;
			if (NativeMethods.GetFileSizeEx(handle, out result) == false) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(228072)); }
			return result;
		}
		finally
		{
			// Close runs after both the return and the throws, so the handle never outlives the
			// call.
			handle.Close();
		}
	}

	/// <summary>
	/// Keeps the three timestamps in the native FileTime layout so the same fields can be passed by
	/// ref to GetFileTime and SetFileTime, and exposes them as DateTime. DateTime.MinValue and an
	/// all-zero FileTime stand for "not set" in both directions, and WriteFileTimes relies on that
	/// to skip a time.
	/// </summary>
	private struct FileTimes
	{
		public NativeMethods.FileTime CreationRaw;

		public NativeMethods.FileTime AccessRaw;

		public NativeMethods.FileTime WriteRaw;

		public System.DateTime CreationTime { get { return ToDateTime(this.CreationRaw); } }

		public System.DateTime LastAccessTime { get { return ToDateTime(this.AccessRaw); } }

		public System.DateTime LastWriteTime { get { return ToDateTime(this.WriteRaw); } }

		private static System.DateTime ToDateTime(NativeMethods.FileTime time)
		{
			// A zero value maps to MinValue rather than to the file-time epoch, so it round-trips
			// with FromDateTime.
			if (time.HighDateTime == 0 && time.LowDateTime == 0) { return System.DateTime.MinValue; }
			return System.DateTime.FromFileTime(((long)time.HighDateTime << 32) | time.LowDateTime);
		}

		private static NativeMethods.FileTime FromDateTime(System.DateTime value)
		{
			if (System.DateTime.MinValue == value)
			{
				return default(NativeMethods.FileTime);
			}

			// ToFileTime converts to UTC file-time ticks. The 64-bit value is then split into
			// words: 0x0000000100000002 gives low 2 and high 1.
			long fileTime = value.ToFileTime();
			return new NativeMethods.FileTime
			{
				LowDateTime = (uint)(fileTime & 0xFFFFFFFF),
				HighDateTime = (uint)(fileTime >> 32),
			};
		}

		/// <summary>
		/// FileInfo reports local times, and FromDateTime converts them back to file times.
		/// </summary>
		public FileTimes(System.IO.FileInfo info)
		{
			CreationRaw = FromDateTime(info.CreationTime);
			AccessRaw = FromDateTime(info.LastAccessTime);
			this.WriteRaw = FromDateTime(info.LastWriteTime);
		}

		/// <summary>
		/// The single-time setters pass MinValue for the two times they leave unchanged.
		/// </summary>
		public FileTimes(System.DateTime creationTime, System.DateTime lastAccessTime, System.DateTime lastWriteTime)
		{
			CreationRaw = FromDateTime(creationTime);
			AccessRaw = FromDateTime(lastAccessTime);
			this.WriteRaw = FromDateTime(lastWriteTime);
		}
	}

	public static System.DateTime GetCreationTime(string path)
	{
		return ReadFileTimes(path).CreationTime;
	}

	public static System.DateTime GetLastAccessTime(string path)
	{
		return ReadFileTimes(path).LastAccessTime;
	}

	public static System.DateTime GetLastWriteTime(string path)
	{
		return ReadFileTimes(path).LastWriteTime;
	}

	private static FileTimes ReadFileTimes(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return new FileTimes(new System.IO.FileInfo(normalized)); }
		Microsoft.Win32.SafeHandles.SafeFileHandle handle;
		// ReadWrite sharing lets the times be read while another handle holds the file open for
		// writing.
		handle = NativeMethods.CreateFile(ToExtendedPath(normalized), NativeMethods.FileAccess.Read, System.IO.FileShare.ReadWrite, System.IntPtr.Zero, System.IO.FileMode.Open, System.IO.FileAttributes.Normal, System.IntPtr.Zero);
		try
		{
			if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(227853)); }
			FileTimes times = default(FileTimes);
			// GetFileTime writes straight into the struct's three fields through ref, so the
			// struct returned below already holds the results.
			if (NativeMethods.GetFileTime(handle, ref times.CreationRaw, ref times.AccessRaw, ref times.WriteRaw) == false) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(227879)); }
			return times;
		}
		finally
		{
			handle.Close();
		}
	}

	public static void SetCreationTime(string path, System.DateTime value)
	{
		WriteFileTimes(path, new FileTimes(value, System.DateTime.MinValue, System.DateTime.MinValue));
	}

	public static void SetLastAccessTime(string path, System.DateTime value)
	{
		WriteFileTimes(path, new FileTimes(System.DateTime.MinValue, value, System.DateTime.MinValue));
	}

	public static void SetLastWriteTime(string path, System.DateTime value)
	{
		WriteFileTimes(path, new FileTimes(System.DateTime.MinValue, System.DateTime.MinValue, value));
	}

	private static void WriteFileTimes(string path, FileTimes times)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248)
		{
			// Directories need the Directory setters rather than the File setters, so the kind is
			// decided before any write.
			if (IsDirectory(path))
			{
				// A MinValue time means "leave unchanged", so only the times the caller set are
				// written, each converted to UTC.
				if (System.DateTime.MinValue != times.CreationTime)
				{
					System.IO.Directory.SetCreationTimeUtc(normalized, times.CreationTime.ToUniversalTime());
				}

				if (System.DateTime.MinValue != times.LastAccessTime)
				{
					System.IO.Directory.SetLastAccessTimeUtc(normalized, times.LastAccessTime.ToUniversalTime());
				}

				if (System.DateTime.MinValue != times.LastWriteTime)
				{
					System.IO.Directory.SetLastWriteTimeUtc(normalized, times.LastWriteTime.ToUniversalTime());
				}
			}
			else
			{
				if (System.DateTime.MinValue != times.CreationTime)
				{
					System.IO.File.SetCreationTimeUtc(normalized, times.CreationTime.ToUniversalTime());
				}

				if (System.DateTime.MinValue != times.LastAccessTime)
				{
					System.IO.File.SetLastAccessTimeUtc(normalized, times.LastAccessTime.ToUniversalTime());
				}

				if (System.DateTime.MinValue != times.LastWriteTime)
				{
					System.IO.File.SetLastWriteTimeUtc(normalized, times.LastWriteTime.ToUniversalTime());
				}
			}
		}
		else
		{
			// The native branch opens the file for writing with ReadWrite sharing. The using block
			// closes the handle on every exit, including the throws below.
			using (Microsoft.Win32.SafeHandles.SafeFileHandle handle = NativeMethods.CreateFile(ToExtendedPath(normalized), NativeMethods.FileAccess.Write, System.IO.FileShare.ReadWrite, System.IntPtr.Zero, System.IO.FileMode.Open, System.IO.FileAttributes.Normal, System.IntPtr.Zero))
			{
				if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(227935)); }
				if (System.DateTime.MinValue != times.CreationTime)
				{
					// IntPtr.Zero is passed for the two times left alone, so each call changes
					// exactly one timestamp.
					if (NativeMethods.SetFileTime(handle, ref times.CreationRaw, System.IntPtr.Zero, System.IntPtr.Zero) == false) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(228899)); }
				}

				if (System.DateTime.MinValue != times.LastAccessTime)
				{
					if (NativeMethods.SetFileTime(handle, System.IntPtr.Zero, ref times.AccessRaw, System.IntPtr.Zero) == false) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(228928)); }
				}

				if (System.DateTime.MinValue != times.LastWriteTime)
				{
					if (NativeMethods.SetFileTime(handle, System.IntPtr.Zero, System.IntPtr.Zero, ref times.WriteRaw) == false) { throw new System.ComponentModel.Win32Exception(ResourceStrings.GetString(228968)); }
				}
			}
		}
	}

	public static System.IO.FileAttributes GetAttributes(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return System.IO.File.GetAttributes(normalized); }

		return (System.IO.FileAttributes)NativeMethods.GetFileAttributes(ToExtendedPath(normalized));
	}

	public static void SetAttributes(string path, System.IO.FileAttributes attributes)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { System.IO.File.SetAttributes(normalized, attributes); } else { NativeMethods.SetFileAttributes(ToExtendedPath(normalized), (uint)attributes); }
	}

	public static System.IO.FileStream OpenReadWrite(string path, System.IO.FileMode mode = System.IO.FileMode.OpenOrCreate)
	{
		string normalized = NormalizePath(path);
		// While the stream is open, other handles may only read the file.
		if (normalized.Length < 248) { return new System.IO.FileStream(normalized, mode, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read); }
		Microsoft.Win32.SafeHandles.SafeFileHandle handle = NativeMethods.CreateFile(ToExtendedPath(normalized), NativeMethods.FileAccess.Read | NativeMethods.FileAccess.Write, System.IO.FileShare.Read, System.IntPtr.Zero, mode, System.IO.FileAttributes.Normal, System.IntPtr.Zero);
		if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(); }
		// The FileStream takes over the handle and closes it when it is disposed.
		return new System.IO.FileStream(handle, System.IO.FileAccess.ReadWrite);
	}

	public static void WriteAllText(string path, string content)
	{
		// FileMode.Create truncates an existing file, so the new content replaces the old one
		// completely instead of overwriting only its start.
		using (System.IO.StreamWriter writer = new System.IO.StreamWriter(OpenReadWrite(path, System.IO.FileMode.Create)))
		{
			writer.Write(content);
		}
	}

	public static System.IO.FileStream OpenRead(string path, System.IO.FileShare share = System.IO.FileShare.ReadWrite)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248)
		{
			return new System.IO.FileStream(normalized, System.IO.FileMode.Open, System.IO.FileAccess.Read, share);
		}
		Microsoft.Win32.SafeHandles.SafeFileHandle handle;
		handle = NativeMethods.CreateFile(ToExtendedPath(normalized), NativeMethods.FileAccess.Read, share, System.IntPtr.Zero, System.IO.FileMode.Open, System.IO.FileAttributes.Normal, System.IntPtr.Zero);
		if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(); }
		return new System.IO.FileStream(handle, System.IO.FileAccess.Read);
	}

	public static string ReadAllText(string path)
	{
		// Passing FileShare.Read instead of OpenRead's default ReadWrite makes the open fail while
		// another handle has write access.
		using (System.IO.StreamReader reader = new System.IO.StreamReader(OpenRead(path, System.IO.FileShare.Read)))
		{
			return reader.ReadToEnd();
		}
	}

	public static System.IO.FileStream Open(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length < 248) { return new System.IO.FileStream(normalized, mode, access, share); }
		// Access starts as All and is narrowed for the three defined FileAccess values. Any other
		// value keeps All.
		NativeMethods.FileAccess nativeAccess = NativeMethods.FileAccess.All;
		switch (access)
		{
			case System.IO.FileAccess.ReadWrite: nativeAccess = NativeMethods.FileAccess.Read | NativeMethods.FileAccess.Write;
				break;
			case System.IO.FileAccess.Write: nativeAccess = NativeMethods.FileAccess.Write;
				break;
			case System.IO.FileAccess.Read: nativeAccess = NativeMethods.FileAccess.Read;
				break;
		}

		Microsoft.Win32.SafeHandles.SafeFileHandle handle;
		handle = NativeMethods.CreateFile(ToExtendedPath(normalized), nativeAccess, share, System.IntPtr.Zero, mode, System.IO.FileAttributes.Normal, System.IntPtr.Zero);
		if (handle.IsInvalid) { throw new System.ComponentModel.Win32Exception(); }
		return new System.IO.FileStream(handle, access);
	}

	/// <summary>Deletes a file, retrying once after a short pause if it is in use.</summary>
	/// <param name="path">Path that points to a file to delete.</param>
	public static void DeleteFileWithRetry(string path)
	{
		try
		{
			DeleteFile(path);
		}
		catch (System.IO.IOException)
		{
			// After one pause of 1000 ms a second attempt is made, and its exceptions are not
			// caught.
			System.Threading.Thread.Sleep(1000);
			DeleteFile(path);
		}
	}

	public static bool DeleteFile(string path)
	{
		string normalized = NormalizePath(path);
		// The short branch reports failure by throwing and otherwise returns true. The long branch
		// returns the native result instead of throwing.
		if (normalized.Length < 248) { System.IO.File.Delete(normalized); } else { return NativeMethods.DeleteFile(ToExtendedPath(normalized)); }

		return true;
	}

	public static bool DeleteDirectory(string path)
	{
		string normalized = NormalizePath(path);
		// Directory.Delete without the recursive flag needs an empty directory, which is why
		// DeleteDirectoryTree empties it first.
		if (normalized.Length < 248) { System.IO.Directory.Delete(normalized); } else { return NativeMethods.RemoveDirectory(ToExtendedPath(normalized)); }

		return true;
	}

	public static void DeleteDirectoryTree(string path)
	{
		string normalized = NormalizePath(path);

		// The tree is deleted depth-first. The listing is taken once, each subdirectory is emptied
		// and removed by recursion, each other entry is deleted as a file, and then the now-empty
		// directory itself is removed.
		string[] entries = GetAllEntries(normalized);
		int index = 0;
		string entry = null;
		while (index < entries.Length)
		{
			entry = entries[index];
			if (IsDirectory(entry))
			{
				DeleteDirectoryTree(entry);
			}
			else
			{
				DeleteFile(entry);
			}

			index++;
		}

		DeleteDirectory(normalized);
	}

	public static void CopyFile(string sourcePath, string targetPath, bool overwrite)
	{
		string source = NormalizePath(sourcePath);
		string target = NormalizePath(targetPath);
		// If either path reaches 248 characters, both go native, because System.IO would otherwise
		// be handed the long one. The native call takes the inverse flag, so overwrite is negated.
		if (source.Length >= 248 || target.Length >= 248)
		{
			if (NativeMethods.CopyFile(ToExtendedPath(source), ToExtendedPath(target), !overwrite) == false) { throw new System.ComponentModel.Win32Exception(); }
			return;
		}
		System.IO.File.Copy(source, target, overwrite);
	}

	public static void MoveFile(string sourcePath, string targetPath)
	{
		// An existing target is deleted first, since neither File.Move nor the native move
		// replaces one.
		if (FileExists(targetPath)) { DeleteFileWithRetry(targetPath); }
		string source = NormalizePath(sourcePath);
		string target = NormalizePath(targetPath);
		if (source.Length < 248 && target.Length < 248)
		{
			try
			{
				System.IO.File.Move(source, target);
			}
			catch (System.IO.IOException)
			{
				// After an IOException the target is deleted once more and the move is retried. A
				// second failure reaches the caller.
				if (FileExists(targetPath)) { DeleteFileWithRetry(targetPath); }
				System.IO.File.Move(source, target);
			}
		}
		else
		{
			if (NativeMethods.MoveFile(ToExtendedPath(source), ToExtendedPath(target)) == false) { throw new System.ComponentModel.Win32Exception(); }
		}
	}

	public static string NormalizePath(string path)
	{
		string normalized = UrlHelper.RestoreSeparators(path);
		if (normalized.Length > 2)
		{
			// Every colon after index 1 is replaced by a resource string, one at a time from the
			// right, while a colon at index 1 stays as the drive colon. For "C:\a:b" the first
			// colon is kept and only the second one is replaced.
			if (normalized.LastIndexOf(':') > 1) { while (true) { int colonIndex = normalized.LastIndexOf(':'); if (colonIndex <= 1) { break; } normalized = normalized.Remove(colonIndex, 1); normalized = normalized.Insert(colonIndex, ResourceStrings.GetString(221724)); } }
		}
		if (normalized.Contains(ResourceStrings.GetString(221445))) { normalized = normalized.Replace(ResourceStrings.GetString(221445), System.IO.Path.DirectorySeparatorChar.ToString()); }
		if (normalized.Contains(ResourceStrings.GetString(221486))) { normalized = normalized.Replace(ResourceStrings.GetString(221486), ResourceStrings.GetString(221484)); }
		// A path with no invalid path characters goes straight to short-name expansion. Otherwise
		// each invalid character is replaced by its encoded form.
		if (-1 == normalized.IndexOfAny(System.IO.Path.GetInvalidPathChars()))
		{
			return ExpandShortPath(normalized);
		}

		foreach (char invalidChar in System.IO.Path.GetInvalidPathChars())
		{
			string original = new string(invalidChar, 1);
			// UrlEncodeToBytes gives the percent form of the single character, and it is
			// upper-cased so the hex digits are capitals: '|' becomes "%7C".
			string encoded = System.Text.Encoding.ASCII.GetString(System.Web.HttpUtility.UrlEncodeToBytes(original)).ToUpper();
			if (-1 != normalized.IndexOf(invalidChar))
			{
				normalized = normalized.Replace(original, encoded);
			}
		}

		return ExpandShortPath(normalized);
	}

	public static string GetPathRoot(string path)
	{
		string normalized = NormalizePath(path);
		if (normalized.Length >= 248)
		{
			// For long paths the root is taken as the first three characters, which matches a
			// drive path such as "C:\".
			return normalized.Substring(0, 3);
		}
		else
		{
			return System.IO.Path.GetPathRoot(normalized);
		}
	}

	private static string ExpandShortPath(string path)
	{
		// Only paths containing the resource-string marker are expanded. All others are returned
		// unchanged.
		if (path.Contains(ResourceStrings.GetString(221354)) == false) { return path; }
		// 32767 characters is enough room for the longest extended-length path.
		System.Text.StringBuilder buffer = new System.Text.StringBuilder(32767);
		// GetLongPathName returns 0 on failure, for example for a path that does not exist, and
		// the input is then kept.
		if (NativeMethods.GetLongPathName(path, buffer, buffer.Capacity) <= 0)
		{
			return path;
		}

		return buffer.ToString();
	}

	private static string ToExtendedPath(string path)
	{
		// Local paths get LongPathPrefix in front. Network paths get LongUncPathPrefix after
		// leading copies of a resource-string character are trimmed off.
		if (IsLongPath(path) == false) { return NativeMethods.LongPathPrefix + path; }
		return NativeMethods.LongUncPathPrefix + path.TrimStart(ResourceStrings.GetString(221352)[0]);
	}

	public static void WriteFileSafely(string path, string content)
	{
		// The content is first written in full to a sibling path with a suffix from the resources.
		// Only then is it copied over the target with overwrite, so the target is touched only
		// after the text is completely written.
		string temporaryPath = path + ResourceStrings.GetString(221398);
		WriteAllText(temporaryPath, content);
		CopyFile(temporaryPath, path, true);
	}

	public static string GetTempFilePath()
	{
		// Each call yields a new GUID-named path under the configured storage path. Nothing is
		// created on disk.
		return Combine(AppSettings.Instance.StoragePath, System.Guid.NewGuid().ToString(ResourceStrings.GetString(221393)));
	}

	/// <summary>
	/// Read once when the type is initialized. Combine and IsLongPath use it, and through
	/// IsLongPath so do ToExtendedPath and GetAbsolutePath.
	/// </summary>
	private static readonly string NetworkPrefix = ResourceStrings.GetString(221438);
}
