using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using CyvaNo.WebService.AppClient;
using Xunit;

namespace RoadBudget.Tests
{
	/// <summary>
	/// The update form against the update service stand-in (stubs/updateservice with its
	/// updates.xml, which .ci/run starts on 127.0.0.1:18080). app.config makes the stand-in the HTTP
	/// proxy, so the form keeps the service's address and never reaches its host.
	/// </summary>
	public class UpdateTests : IDisposable
	{
		// Mono's web service client, on its first use, puts System.Web's configuration system in
		// place of the client one; with no entry program (as under the test host) that reads
		// machine.config alone. So the proxy setting is read before it, and the client system is put
		// back after each test for the tests that read app.config later.
		private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
		private readonly object _clientConfigSystem = ConfigSystem.GetValue(null);

		public UpdateTests()
		{
			_ = WebRequest.DefaultWebProxy;
		}

		public void Dispose()
		{
			ConfigSystem.SetValue(null, _clientConfigSystem);
		}

		private static string Shown(Form form, string control)
		{
			return form.Controls.Find(control, true)[0].Text;
		}

		[Fact]
		public void NewerVersionIsAnUpdateAndTheFormShowsIt()
		{
			using (UpdateForm form = new UpdateForm("RoadBudget", "1.0"))
			{
				Assert.True(form.IsOnline, form.ErrorString);
				Assert.True(form.HasUpdateVersion);
				Assert.Equal("1.2", Shown(form, "_lblVerUpdate"));
				Assert.Equal("2006-11-20", Shown(form, "_lblTimeUpdate"));
				Assert.Equal("http://updates.example/RoadBudget-1.2.zip", Shown(form, "_lnkUrl"));
				Assert.StartsWith("新增预算报表", Shown(form, "_txtDetail"));
			}
		}

		[Fact]
		public void LatestVersionIsNoUpdate()
		{
			using (UpdateForm form = new UpdateForm("RoadBudget", "1.2"))
			{
				Assert.True(form.IsOnline, form.ErrorString);
				Assert.False(form.HasUpdateVersion);
			}
		}

		[Fact]
		public void UnknownProductIsOfflineWithTheServiceFault()
		{
			using (UpdateForm form = new UpdateForm("NoSuchProduct", "1.0"))
			{
				Assert.False(form.IsOnline);
				Assert.Contains("NoSuchProduct", form.ErrorString);
				Assert.False(form.HasUpdateVersion);
			}
		}

		[Fact]
		public void ServiceDownIsOfflineWithAnError()
		{
			IWebProxy configured = WebRequest.DefaultWebProxy;
			// Nothing listens on this port.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18089/");
			try
			{
				using (UpdateForm form = new UpdateForm("RoadBudget", "1.0"))
				{
					Assert.False(form.IsOnline);
					Assert.NotEqual(string.Empty, form.ErrorString);
				}
			}
			finally
			{
				WebRequest.DefaultWebProxy = configured;
			}
		}
	}
}
