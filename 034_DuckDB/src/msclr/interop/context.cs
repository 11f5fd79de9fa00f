/*
 * Frees unmanaged string copies made for native calls. marshal_context holds objects and, on
 * Dispose, disposes each IDisposable among them in list order. UnicodeStringHandle copies a .NET
 * string into HGlobal memory as UTF-16 and writes the pointer to the caller; AnsiStringHandle
 * releases its buffer through NativeModule.DeleteArray. Each string handle frees its memory on
 * both Dispose and finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class context_node_base
	{
		public static bool _Needs_Context = true;
	}

	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		private unsafe void CleanUp()
		{
			IDisposable disposable;
			using LinkedList<object>.Enumerator enumerator = _clean_up_list.GetEnumerator();
			// Empty list: MoveNext is false at once and nothing is disposed.
			if (enumerator.MoveNext())
			{
				do
				{
					// Entries that are not IDisposable are skipped without error.
					disposable = enumerator.Current as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				while (enumerator.MoveNext());
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// With no finalizer, cleanup happens only through an explicit Dispose.
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	internal class UnicodeStringHandle : context_node_base, IDisposable
	{
		private nint _ip;

		public unsafe UnicodeStringHandle(char** _to_object, string _from_object)
		{
			// A null string gives IntPtr.Zero, which FreeString then skips.
			nint ip = Marshal.StringToHGlobalUni(_from_object);
			_ip = ip;
			*_to_object = (char*)((IntPtr)_ip).ToPointer();
		}

		private unsafe void FreeString()
		{
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeString();
			}
			else
			{
				FreeString();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		~UnicodeStringHandle()
		{
			Dispose(false);
		}
	}

	internal class AnsiStringHandle : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void FreeString()
		{
			NativeModule.DeleteArray(_ptr);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Frees the buffer inline, doing the same work as FreeString, and returns early.
			if (disposing)
			{
				NativeModule.DeleteArray(_ptr);
				GC.KeepAlive(this);
				return;
			}
			FreeString();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		~AnsiStringHandle()
		{
			Dispose(false);
		}
	}
}
