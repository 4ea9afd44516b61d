/*
 * Reads, creates, writes and deletes XmlFile documents on disk. Every method except Delete asserts
 * that an XmlFile instance was passed. Any failure is rethrown as a plain Exception that carries
 * only the original message.
 */
using System;
using System.IO;
using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;

namespace RoadBudget.BusinessServices
{
	public class XmlFileManager
	{

		public XmlFile New(XmlFile file, string templateName)
		{
			TracerAssert.CheckCondition((file != null),
				"XmlFile instance is required.", 0);
			try 
			{
				file		= Open(file, templateName);

				// New loads the template, then writes a fresh GUID into the 标识 column of the
				// descriptor's first row. AcceptChanges makes this stamped copy the unchanged
				// baseline.
				file.FileDescriptor.Rows[0]["标识"]	=		System.Guid.NewGuid().ToString();
				file.AcceptChanges();

			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}

			return file;
		}

		public XmlFile Open(XmlFile file, string fileName)
		{
			TracerAssert.CheckCondition((file != null),
				"XmlFile instance is required.", 0);
			try 
			{
				file.ReadXml(fileName);
				// Marks the loaded rows unchanged, so later edits are tracked from this state.
				file.AcceptChanges();
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
			return file;
		}

		public void Save(XmlFile file, string fileName)
		{
			TracerAssert.CheckCondition((file != null),
				"XmlFile instance is required.", 0);
			try 
			{
				// Pending edits are committed before writing, so the saved file holds the current
				// values.
				file.AcceptChanges();
				file.WriteXml(fileName);
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public void Delete(string fileName)
		{
			try 
			{
				// A missing file is skipped rather than treated as an error.
				if(File.Exists(fileName))
					File.Delete(fileName);
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
		}
	}
}
