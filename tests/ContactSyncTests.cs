/*
 * Tests for the contact import and sync code. ReadCSV is fed each of four CSV header layouts, and
 * AddContacts, RemoveContacts and SyncSource run on small in-memory contact sets. One test runs
 * the HTTP account service over a temp folder, and one checks the exit code of ContactSync.exe.
 * Row, Contacts and Find build and search those sets, keyed by each row's Id. Tests that write to
 * disk use a fresh GUID-named temp folder and delete it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.Contacts;
using Lorritor.Stubs.ContactsAccounts;
using Lorritor.VIP7.ContactSync;
using Xunit;

namespace Lorritor.Tests
{
	public class ContactSyncTests
	{
		/// <summary>
		/// CRLF line ends. Ann's company holds a quoted comma, and her notes hold doubled quotes
		/// and a quoted line break, so her record spans two physical lines. The last line has only
		/// empty fields.
		/// </summary>
		private const string OutlookCsv =
			"Title,First Name,Middle Name,Last Name,Suffix,Company,Department,Job Title,Business Phone,Business Phone 2,Home Phone,Home Phone 2,Mobile Phone,E-mail Address,Notes\r\n" +
			"\"\",\"Ann\",\"\",\"Lee\",\"\",\"Acme, Inc.\",\"\",\"\",\"(555) 200-1000\",\"\",\"555-200-2000\",\"\",\"555 200 3000\",\"ann@acme.example\",\"says \"\"hi\"\"\r\ntwice\"\r\n" +
			",,,Park,,,,,,,,,5552004000,,\r\n" +
			",,,,,,,,,,,,,,\r\n";

		/// <summary>
		/// Fully quoted and LF-terminated. The Home and Work columns carry numbers in three
		/// spellings, and Cara has only a Mobile number.
		/// </summary>
		private const string YahooCsv =
			"\"First\",\"Middle\",\"Last\",\"Nickname\",\"Email\",\"Category\",\"Distribution Lists\",\"Messenger ID\",\"Home\",\"Work\",\"Pager\",\"Fax\",\"Mobile\",\"Other\",\"Yahoo Phone\",\"Primary\",\"Alternate Email 1\",\"Alternate Email 2\",\"Personal Website\",\"Business Website\",\"Title\",\"Company\"\n" +
			"\"Bob\",\"\",\"Stone\",\"\",\"bob@example.com\",\"\",\"\",\"\",\"(555) 100-2000\",\"555-100-3000\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Stone Works\"\n" +
			"\"Cara\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"5551004000\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"\n";

		/// <summary>
		/// Multiple values in one cell are joined by " ::: ", and each Phone column pair gives a
		/// type and then the value.
		/// </summary>
		private const string GoogleCsv =
			"Name,Given Name,Additional Name,Family Name,Notes,Group Membership,E-mail 1 - Type,E-mail 1 - Value,Phone 1 - Type,Phone 1 - Value,Phone 2 - Type,Phone 2 - Value,Organization 1 - Type,Organization 1 - Name\n" +
			"Dan Wu,Dan,,Wu,,* My Contacts,* Home,dan@example.org ::: dan@work.example,Mobile,555-300-1000 ::: 555-300-2000,Work,555-300-3000,,Wu Labs\n" +
			"Eve,Eve,,,,* My Contacts,,,Home,555-300-4000,,,,\n";

		/// <summary>
		/// The headers are LorritorContactRow property names. IncludeInQCL is True/False and the
		/// Fav columns are integers; the second row has only a company.
		/// </summary>
		private const string LorritorCsv =
			"FirstName,LastName,CompanyName,AssociatedExtension,IncludeInQCL,HomeNumber1,HomeNumber2,HomeNumberFav,WorkNumber1,WorkNumber2,WorkNumberFav,CellNumber1,CellNumber2,CellNumberFav,EmailAddress\n" +
			"Fay,Ng,Ng Co,201,True,5554001000,,1,5554002000,5554002001,0,,,0,fay@ng.example\n" +
			",,Front Desk,,False,,,0,5554003000,,0,,,0,\n";

		/// <summary>
		/// Wraps the text in a StringReader so ReadCSV can be tested without a file.
		/// </summary>
		private static List<LorritorContactRow> Read(LorritorContactsImportSyncType type, string csv)
		{
			return ContactsImportSync.ReadCSV(type, new StringReader(csv));
		}

		/// <summary>
		/// Each call gets a new GUID Id, so rows with equal names are still distinct dictionary
		/// keys.
		/// </summary>
		private static LorritorContactRow Row(string first, string last, string cell, LorritorContactSource source, string sourceId)
		{
			LorritorContactRow row = new LorritorContactRow();
			row.Id = Guid.NewGuid().ToString();
			row.FirstName = first;
			row.LastName = last;
			row.CellNumber1 = cell;
			row.ContactSource = source;
			row.SourceId = sourceId;
			return row;
		}

		/// <summary>
		/// Add throws on a duplicate Id, which cannot happen with rows made by Row.
		/// </summary>
		private static LorritorContacts Contacts(params LorritorContactRow[] rows)
		{
			LorritorContacts contacts = new LorritorContacts();
			foreach (LorritorContactRow row in rows)
			{
				contacts.ContactDictionary.Add(row.Id, row);
			}
			return contacts;
		}

		/// <summary>
		/// Returns the first match in dictionary order, or null, so the tests keep first names
		/// unique.
		/// </summary>
		private static LorritorContactRow Find(LorritorContacts contacts, string first)
		{
			foreach (LorritorContactRow row in contacts.ContactDictionary.Values)
			{
				if (row.FirstName == first)
				{
					return row;
				}
			}
			return null;
		}

		[Fact]
		public void OutlookCsvIsReadByItsHeaderNames()
		{
			List<LorritorContactRow> rows = Read(LorritorContactsImportSyncType.OutlookCSV, OutlookCsv);
			// There are three records, but only two rows: the all-empty line is dropped and the
			// quoted line break stays inside Ann's record.
			Assert.Equal(2, rows.Count);
			Assert.Equal("Ann", rows[0].FirstName);
			Assert.Equal("Lee", rows[0].LastName);
			Assert.Equal("Acme, Inc.", rows[0].CompanyName);
			// "(555) 200-1000" comes back as 5552001000: parentheses, dashes and spaces are
			// stripped from numbers.
			Assert.Equal("5552001000", rows[0].WorkNumber1);
			Assert.Equal("5552002000", rows[0].HomeNumber1);
			Assert.Equal("5552003000", rows[0].CellNumber1);
			Assert.Equal("ann@acme.example", rows[0].EmailAddress);
			// An empty field is read as "", not null.
			Assert.Equal("", rows[1].FirstName);
			Assert.Equal("Park", rows[1].LastName);
			Assert.Equal("5552004000", rows[1].CellNumber1);
		}

		[Fact]
		public void YahooCsvIsReadByItsHeaderNames()
		{
			List<LorritorContactRow> rows = Read(LorritorContactsImportSyncType.YahooCSV, YahooCsv);
			Assert.Equal(2, rows.Count);
			Assert.Equal("Stone", rows[0].LastName);
			Assert.Equal("Stone Works", rows[0].CompanyName);
			Assert.Equal("bob@example.com", rows[0].EmailAddress);
			Assert.Equal("5551002000", rows[0].HomeNumber1);
			Assert.Equal("5551003000", rows[0].WorkNumber1);
			Assert.Equal("Cara", rows[1].FirstName);
			Assert.Equal("5551004000", rows[1].CellNumber1);
			Assert.Equal("", rows[1].EmailAddress);
		}

		[Fact]
		public void GoogleCsvIsReadByItsHeaderNamesAndPhoneTypes()
		{
			List<LorritorContactRow> rows = Read(LorritorContactsImportSyncType.GoogleCSV, GoogleCsv);
			Assert.Equal(2, rows.Count);
			Assert.Equal("Dan", rows[0].FirstName);
			Assert.Equal("Wu", rows[0].LastName);
			Assert.Equal("Wu Labs", rows[0].CompanyName);
			// Of "a ::: b", only the first address is kept.
			Assert.Equal("dan@example.org", rows[0].EmailAddress);
			// Phone 1 is typed Mobile with two values, so they fill CellNumber1 and then
			// CellNumber2; Phone 2, typed Work, goes to WorkNumber1.
			Assert.Equal("5553001000", rows[0].CellNumber1);
			Assert.Equal("5553002000", rows[0].CellNumber2);
			Assert.Equal("5553003000", rows[0].WorkNumber1);
			Assert.Equal("Eve", rows[1].FirstName);
			Assert.Equal("5553004000", rows[1].HomeNumber1);
		}

		[Fact]
		public void LorritorCsvIsReadByLorritorContactRowsFieldNames()
		{
			List<LorritorContactRow> rows = Read(LorritorContactsImportSyncType.LORRITORImport, LorritorCsv);
			Assert.Equal(2, rows.Count);
			Assert.Equal("Ng Co", rows[0].CompanyName);
			Assert.Equal("201", rows[0].AssociatedExtension);
			Assert.True(rows[0].IncludeInQCL);
			Assert.Equal(1, rows[0].HomeNumberFav);
			Assert.Equal("5554002001", rows[0].WorkNumber2);
			Assert.Equal("fay@ng.example", rows[0].EmailAddress);
			// A row with no first or last name shows its company name.
			Assert.Equal("Front Desk", rows[1].ToString());
			Assert.False(rows[1].IncludeInQCL);
		}

		[Fact]
		public void ImportAddsOnlyContactsThePhoneDoesNotHave()
		{
			LorritorContacts contacts = Contacts(Row("Ann", "Lee", "", LorritorContactSource.ManualEntry, ""));
			List<LorritorContactRow> rows = Read(LorritorContactsImportSyncType.OutlookCSV, OutlookCsv);
			// With the company cleared, the imported Ann agrees with the phone's Ann on name and
			// company, and she counts as present (NoChanges) though her numbers differ.
			rows[0].CompanyName = "";

			// Returns the number added: Park only, since ReadCSV already dropped the empty record.
			Assert.Equal(1, ContactsImportSync.AddContacts(contacts, rows, LorritorContactSource.ManualEntry));
			Assert.Equal(2, contacts.ContactDictionary.Count);
			Assert.Equal(LorritorImportSyncContactStatus.NoChanges, rows[0].ImportContactStatus);
			Assert.Equal(LorritorImportSyncContactStatus.New, rows[1].ImportContactStatus);
			// The new contact is stored under the imported row's own Id.
			Assert.True(contacts.ContactDictionary.ContainsKey(rows[1].Id));
		}

		[Fact]
		public void CleanRemovesOnlyTheContactsOfThatSource()
		{
			LorritorContactRow yahoo = Row("Bob", "Stone", "", LorritorContactSource.YahooSync, "BobStone");
			LorritorContacts contacts = Contacts(yahoo,
				Row("Dan", "Wu", "", LorritorContactSource.GoogleSync, "DanWu"),
				Row("Ann", "Lee", "", LorritorContactSource.ManualEntry, ""));
			// Putting Bob's Id in the QCL checks that removal also clears references to removed
			// contacts.
			contacts.QCL.Add(yahoo.Id);

			Assert.Equal(1, ContactsImportSync.RemoveContacts(contacts, LorritorContactSource.YahooSync));
			Assert.Equal(2, contacts.ContactDictionary.Count);
			Assert.Null(Find(contacts, "Bob"));
			Assert.Empty(contacts.QCL);
		}

		[Fact]
		public void SyncAddsNewUpdatesChangedAndDeletesRemovedContacts()
		{
			LorritorContactRow bob = Row("Bob", "Stone", "5550000001", LorritorContactSource.YahooSync, "BobStone");
			LorritorContactRow cara = Row("Cara", "", "5550000002", LorritorContactSource.YahooSync, "Cara");
			LorritorContactRow dan = Row("Dan", "Wu", "5550000003", LorritorContactSource.GoogleSync, "DanWu");
			LorritorContacts contacts = Contacts(bob, cara, dan);
			// synced is the baseline the account list is compared with. It holds separate objects
			// with new Ids for the YahooSync contacts only.
			LorritorContacts synced = Contacts(Row("Bob", "Stone", "5550000001", LorritorContactSource.YahooSync, "BobStone"),
				Row("Cara", "", "5550000002", LorritorContactSource.YahooSync, "Cara"));

			List<LorritorContactRow> account = new List<LorritorContactRow>();
			account.Add(Row("Bob", "Stone", "5559999999", LorritorContactSource.ManualEntry, "BobStone"));
			account.Add(Row("Gil", "Ross", "5550000004", LorritorContactSource.ManualEntry, "GilRoss"));
			// Expected outcome: Bob's account cell differs from the baseline, so he is updated;
			// Cara is missing from the account, so she is deleted; Gil is new, so he is added.
			// That leaves Bob, Dan and Gil, a count of 3.
			ContactsImportSync.SyncSource(contacts, synced, LorritorContactSource.YahooSync, account);

			Assert.Equal(3, contacts.ContactDictionary.Count);
			Assert.Equal(LorritorImportSyncContactStatus.UpdateNeeded, bob.ImportContactStatus);
			Assert.Equal("5559999999", bob.CellNumber1);
			Assert.Equal(LorritorImportSyncContactStatus.Delete, cara.ImportContactStatus);
			Assert.Null(Find(contacts, "Cara"));
			// An added contact takes the synced source, not the ManualEntry source of its account
			// row.
			Assert.Equal(LorritorContactSource.YahooSync, Find(contacts, "Gil").ContactSource);
			Assert.Equal(LorritorImportSyncContactStatus.New, account[1].ImportContactStatus);
			// Dan, from another source, is left as the very same object.
			Assert.Same(dan, Find(contacts, "Dan"));
		}

		[Fact]
		public void SyncKeepsAPhoneEditWhileTheSourceIsUnchanged()
		{
			LorritorContactRow bob = Row("Bob", "Stone", "5551111111", LorritorContactSource.YahooSync, "BobStone");
			LorritorContacts contacts = Contacts(bob);
			LorritorContacts synced = Contacts(Row("Bob", "Stone", "5550000001", LorritorContactSource.YahooSync, "BobStone"));

			List<LorritorContactRow> account = new List<LorritorContactRow>();
			account.Add(Row("Bob", "Stone", "5550000001", LorritorContactSource.ManualEntry, "BobStone"));
			// The account matches the baseline, so the phone's own edit (5551111111) survives
			// instead of being overwritten by 5550000001.
			ContactsImportSync.SyncSource(contacts, synced, LorritorContactSource.YahooSync, account);

			Assert.Equal(LorritorImportSyncContactStatus.NoChanges, bob.ImportContactStatus);
			Assert.Equal("5551111111", bob.CellNumber1);
		}

		[Fact]
		public void TheAccountStandInAnswersTheAccountsCsvToItsPasswordOnly()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ContactSyncTests." + Guid.NewGuid().ToString("N"));
			// ContactsAccountsStandIn serves files laid out as <folder>/<service>/<user>.csv and
			// <user>.password.
			Directory.CreateDirectory(Path.Combine(folder, "yahoo"));
			File.WriteAllText(Path.Combine(folder, "yahoo", "ann.csv"), YahooCsv);
			// The password file ends in a newline, yet the matching password below succeeds, so
			// that newline is not compared.
			File.WriteAllText(Path.Combine(folder, "yahoo", "ann.password"), "secret\n");
			string prefix = "http://127.0.0.1:" + FreePort() + "/";
			ContactsAccountsStandIn standIn = new ContactsAccountsStandIn(folder, prefix);
			standIn.Start();
			try
			{
				// The download answers with the raw CSV, which ReadCSV reads as the two Yahoo
				// rows.
				string csv = ContactsAccount.DownloadContacts(prefix + "yahoo/contacts", "ann", "secret");
				Assert.Equal(2, Read(LorritorContactsImportSyncType.YahooCSV, csv).Count);
				// A wrong password, and a service folder with no files, both surface as
				// WebException from the client.
				Assert.Throws<WebException>(() => ContactsAccount.DownloadContacts(prefix + "yahoo/contacts", "ann", "wrong"));
				Assert.Throws<WebException>(() => ContactsAccount.DownloadContacts(prefix + "google/contacts", "ann", "secret"));
			}
			finally
			{
				// The server is stopped and the folder removed even when an assert fails.
				standIn.Stop();
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void WithTheServiceDownTheExitCodeIs2()
		{
			// A copy of the program with its own RunLocal settings, pointed at a port nothing serves.
			string folder = Path.Combine(Path.GetTempPath(), "ContactSyncTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "RunLocal"));
			// CodeBase is a file URI; LocalPath turns it into the folder the test assemblies run
			// from.
			string bin = Path.GetDirectoryName(new Uri(typeof(ContactsImportSync).Assembly.CodeBase).LocalPath);
			// The program and every DLL beside it are copied, so it runs from the temp folder with
			// that folder's RunLocal settings.
			File.Copy(Path.Combine(bin, "ContactSync.exe"), Path.Combine(folder, "ContactSync.exe"));
			foreach (string dll in Directory.GetFiles(bin, "*.dll"))
			{
				File.Copy(dll, Path.Combine(folder, Path.GetFileName(dll)));
			}
			ElroZoSettings settings = new ElroZoSettings();
			// A port taken from FreePort and then released, so no connection there succeeds.
			settings.Connection = FreePort();
			settings.Save(Path.Combine(folder, "RunLocal", "CoreTapiSettings.xml"));
			try
			{
				ProcessStartInfo start = new ProcessStartInfo("mono", "ContactSync.exe /outlookCSV-missing.csv");
				start.WorkingDirectory = folder;
				start.UseShellExecute = false;
				start.RedirectStandardError = true;
				start.RedirectStandardOutput = true;
				// MONO_IOMAP=all has Mono match file paths regardless of case and separator style.
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				using (Process process = Process.Start(start))
				{
					// Both streams are read to the end before waiting, and the combined text
					// becomes the assert message.
					string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
					// Gives the program at most 60 seconds.
					Assert.True(process.WaitForExit(60000));
					Assert.True(process.ExitCode == 2, output);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		private static int FreePort()
		{
			// Port 0 makes the system pick a free port. The listener is stopped once the number is
			// read, so the caller can use that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
