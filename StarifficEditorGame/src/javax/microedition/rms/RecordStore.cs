/*
 * Record store that keeps no data. openRecordStore returns a fresh store for any name, addRecord
 * discards the bytes, setRecord and closeRecordStore do nothing, getRecord throws an Error, and
 * enumerateRecords yields an empty enumeration. Saved records never come back on a later read.
 */
using System;
using javax.microedition.rms;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.rms
{
	public class RecordStore
	{
		public static javax.microedition.rms.RecordStore openRecordStore(System.String name, bool create)
		{
			return new javax.microedition.rms.RecordStore();
		}
		public virtual javax.microedition.rms.RecordEnumeration enumerateRecords(System.Object filter, System.Object comp, bool keepUpdated)
		{
			return new javax.microedition.rms.RecordEnumeration();
		}
		public virtual void closeRecordStore()
		{
		}
		public virtual sbyte[] getRecord(int id)
		{
			throw new java.lang.Error();
		}
		public virtual int addRecord(sbyte[] data, int off, int len)
		{
			// Every add reports id 1, so two adds return the same id.
			return 1;
		}
		public virtual void setRecord(int id, sbyte[] data, int off, int len)
		{
		}
		public RecordStore()
		{
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
