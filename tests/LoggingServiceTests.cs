using System;
using Xunit;

namespace Lorritor.Tests
{
	public class LoggingServiceTests
	{
		[Fact]
		public void Probe()
		{
			throw new Exception("STARTUP=" + System.Windows.Forms.Application.StartupPath + " ENTRY=" + System.Reflection.Assembly.GetEntryAssembly() + " BASE=" + AppDomain.CurrentDomain.BaseDirectory + " CMD=" + Environment.GetCommandLineArgs()[0]);
		}
	}
}
