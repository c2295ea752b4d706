/*
 * Shows a fixed, hard-coded list of release notes as a page for signed-in users, and lets users
 * narrow it by tag filters or a search string. On initialization the component first hands a
 * navigation-title update to TimerUtils.SetTimeout, then builds the entries in SetUpdates and
 * derives one tag filter per distinct tag in GenerateFilters. SetUpdates stores the sorted list in
 * _backUpEntries, which holds the complete set. The filter and search handlers always compute
 * _entries from that complete set, so applying a search replaces any filtered view rather than
 * narrowing it further.
 */
using System.Runtime.InteropServices;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Pages;

[Authorize]
[Route("/updates")]
public partial class Updates : ComponentBase
{
	[Inject] public NavigationService NavigationService { get; set; }
	[Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

	/// <summary>
	/// The list the page shows. It starts as the same list object that SetUpdates later stores in
	/// _backUpEntries, and is replaced by the UiService results once a filter or search runs.
	/// </summary>
	private List<UpdateEntry>? _entries = new();
	/// <summary>
	/// Current text of the search box. OnSearch reads it; no code in this class assigns it.
	/// </summary>
	private string SearchStringText { get; set; }
	/// <summary>
	/// Full set of entries that every filter and search starts from. It is only assigned at the end
	/// of SetUpdates, so it stays null until then.
	/// </summary>
	private List<UpdateEntry> _backUpEntries;
	/// <summary>
	/// Distinct tags collected from all entries, one per generated filter.
	/// </summary>
	private List<string> _tagList;
	/// <summary>
	/// One checkbox-style filter per tag, filled by GenerateFilters. Calling GenerateFilters a
	/// second time would add a duplicate for each tag.
	/// </summary>
	private List<Filter<UpdateEntry>> _filters = new();
	
	
	/// <summary>
	/// The order matters: GenerateFilters reads _backUpEntries, which SetUpdates assigns, so
	/// swapping the two calls would throw on a null source.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		// Sets the navigation title to "Updates" with zero notifications; it runs through the
		// timer helper rather than directly.
		Action action = () =>
		{
			UiService.InvokeNavigationItem(new NavigationItem(){ Title = "Updates", Notifications = 0 });
		};
		// Awaited, so SetUpdates only starts once the SetTimeout task completes.
		await TimerUtils.SetTimeout(action, 200);
		
		SetUpdates();
		GenerateFilters();
		await base.OnInitializedAsync();
	}

	private void GenerateFilters()
	{
		// Distinct removes tags that several entries share. For example, "Updates & Releases"
		// appears in two entries but yields one filter.
		_tagList = _backUpEntries.SelectMany(e => e.Tags).Distinct().ToList();
		// Since C# 5 each foreach iteration gets its own tag variable, so every FilterFunc lambda
		// checks its own tag and not the last one.
		foreach (var tag in _tagList)
		{
			_filters.Add(new Filter<UpdateEntry>()
			{
				Label = tag,
				FilterFunc = e => e.Tags.Contains(tag),
				IsChecked = false
			});
		}
	}

	/// <summary>
	/// Handles a change in checked filters. It recomputes from the full set each time, so
	/// unchecking a filter brings entries back.
	/// </summary>
	private void OnFiltersChanged(List<Filter<UpdateEntry>> activeFilters)
	{
		_entries = UiService.Filter(_backUpEntries, activeFilters);
		// The list is replaced outside the normal render cycle, so a render is requested
		// explicitly.
		StateHasChanged();
	}

	/// <summary>
	/// Runs the search over all entries and ignores any active tag filters. The resulting list
	/// replaces whatever the filters produced.
	/// </summary>
	private void OnSearch()
	{
		_entries = UiService.Search<UpdateEntry>(_backUpEntries, SearchStringText, true);
		StateHasChanged();
	}

	/// <summary>
	/// Sorts _entries in place with a descending comparer.
	/// </summary>
	private void SortUpdatesByVersion()
	{
		UiService.Sort(_entries, (x, y) => string.Compare(y.Version, x.Version, StringComparison.Ordinal));
	}
	
	
	
	/// <summary>
	/// Builds the release notes in memory, sorts them, and publishes them as the complete set.
	/// Entries may be added in any order because the sort runs afterwards.
	/// </summary>
	private void SetUpdates()
	{
		_entries.Add(new UpdateEntry()
		{
			Title = "Aufgaben mit Inhalt",
			Description =
				"In dieser Version haben wir die Aufgabenverwaltung verbessert: Aufgaben können nun erstellt, bearbeitet und gelöscht werden. Zudem sind Filter für Updates und Aufgaben verfügbar, um gezielte Suchen zu ermöglichen. Die Seiten \"Statusansicht,\" \"Nach Projekten\" und \"Alle Personen\" wurden mit Inhalten gefüllt, um mehr Informationen bereitzustellen. Außerdem wird das Access-Token nach jedem Seitenwechsel überprüft. Ein Fehler in der Mitarbeiterübersicht wurde behoben, sodass diese Seite jetzt fehlerfrei geladen wird.",
			Tags = ["Aufgaben", "HR-Bereich", "Mitarbeiterübersicht", "Updates & Releases"],
			Version = "0.0.8.52",
			ReleaseDate = new DateTime(2024, 11, 14),
			Functionalities =
			[
				"Das Anlegen einer Aufgabe wurde hinzugefügt.",
				"Das Bearbeiten einer Aufgabe wurde hinzugefügt.",
				"Das Löschen einer Aufgabe wurde hinzugefügt.",
				"Updates können nun gefiltert werden.",
				"Aufgaben können nun gefiltert werden."
			],
			Improvements =
			[
				"Die Seite \"Statusansicht\" wurde mit Inhalt gefüllt.",
				"Die Seite \"Nach Projekten\" wurde mit Inhalt gefüllt.",
				"Die Seite \"Alle Personen\" wurde mit Inhalt gefüllt.",
				"Access-Token wird nach jedem Wechsel einer Seite überprüft ob dieser noch gültig ist.",
			],
			Fixes =
			[
				"Beim Aufruf der \"Mitarbeiterübersicht\" wird kein Fehler mehr geworfen."
			],
			Tickets =
			[
				new Ticket() {Title = "GPDM-1112", Reference = "https://tracker.example/browse/GPDM-1112" },
				new Ticket() {Title = "GPDM-1113", Reference = "https://tracker.example/browse/GPDM-1113" },
				new Ticket() {Title = "GPDM-1128", Reference = "https://tracker.example/browse/GPDM-1128" },
				new Ticket() {Title = "GPDM-1111", Reference = "https://tracker.example/browse/GPDM-1111" },
				new Ticket() {Title = "GPDM-1006", Reference = "https://tracker.example/browse/GPDM-1006" },
				new Ticket() {Title = "GPDM-1007", Reference = "https://tracker.example/browse/GPDM-1007" },
				new Ticket() {Title = "GPDM-1107", Reference = "https://tracker.example/browse/GPDM-1107" },
				new Ticket() {Title = "GPDM-1108", Reference = "https://tracker.example/browse/GPDM-1108" },
				new Ticket() {Title = "GPDM-1169", Reference = "https://tracker.example/browse/GPDM-1169" },
				new Ticket() {Title = "GPDM-1203", Reference = "https://tracker.example/browse/GPDM-1203" },
				new Ticket() {Title = "GPDM-1109", Reference = "https://tracker.example/browse/GPDM-1109" },
				new Ticket() {Title = "GPDM-1170", Reference = "https://tracker.example/browse/GPDM-1170" },
				new Ticket() {Title = "GPDM-1202", Reference = "https://tracker.example/browse/GPDM-1202" },
				new Ticket() {Title = "GPDM-1110", Reference = "https://tracker.example/browse/GPDM-1110" },
				new Ticket() {Title = "GPDM-1171", Reference = "https://tracker.example/browse/GPDM-1171" },
				new Ticket() {Title = "GPDM-1172", Reference = "https://tracker.example/browse/GPDM-1172" },
				new Ticket() {Title = "GPDM-1124", Reference = "https://tracker.example/browse/GPDM-1124" },
				new Ticket() {Title = "GPDM-1113", Reference = "https://tracker.example/browse/GPDM-1113" },
				new Ticket() {Title = "GPDM-1255", Reference = "https://tracker.example/browse/GPDM-1255" },
				new Ticket() {Title = "GPDM-1019", Reference = "https://tracker.example/browse/GPDM-1019" },
				new Ticket() {Title = "GPDM-1237", Reference = "https://tracker.example/browse/GPDM-1237" },
				new Ticket() {Title = "GPDM-977", Reference = "https://tracker.example/browse/GPDM-977" },
				new Ticket() {Title = "GPDM-1158", Reference = "https://tracker.example/browse/GPDM-1158" },
			]
		});
		
		// Omits Tickets, unlike the entry above, so any code that reads this entry must allow for
		// that property being left unset.
		_entries.Add(new UpdateEntry() {
			Title = "\"Updates & Releases\"",
			Description =
				"In dieser Version wurden neue Funktionen hinzugefügt, darunter Seiten für Updates & Releases, Support und Account sowie eine Suche für Updates. Die Navigation wurde auf ein reaktives Paradigma umgestellt, um dynamische Änderungen wie die Anzeige ungelesener Nachrichten zu ermöglichen, und es wurden zusätzliche Übersetzungen eingeführt. Fehlerbehebungen betreffen das Verhalten nach einem Neustart, die korrekte Anzeige des Favicons im Browser und die Blockierung der Suche, solange keine Suchbegriffe eingegeben wurden.",
			Tags = ["Updates & Releases", "Navigation", "Übersetzungen", "Konto", "Service & Support"],
			Version = "0.0.8.51",
			ReleaseDate = new DateTime(2024,10,25),
			Functionalities =
			[
				"Die Seite für Updates & Releases wurde hinzugefügt",
				"Updates können über die Suche gesucht werden.",
				"Die Seiten für den Support wurden hinzugefügt",
				"Die Seiten für den Account wurden hinzugefügt"
			],
			Improvements =
			[
				"Die Navigation wurde ins Reactive Programming Paradigm umgewandelt, um so, während der Laufzeit, Änderungen an der Navigation zu unternehmen, wie z. B. die Anzeige der Anzahl der ungelesenen Nachrichten in der Navigation",
				"Es wurden weitere Übersetzungen hinzugefügt.",
			],
			Fixes =
			[
				"Nach neu Laden der App, wird man nicht mehr automatisch ins Login navigiert.",
				"Favicon sollte im Browser wieder richtig angezeigt werden.",
				"Die Suche ist jetzt bei allen Seiten vorerst blockiert, solange keine Suchbegriffe eingegeben wurden.",
				"Aufrufen der Seiten Mail und Kalender sind nun möglich, der MailService läuft nun innerhalb eines docker containers"
			]
		});
		
		// Sets only Improvements and Fixes, leaving Functionalities and Tickets unset.
		_entries.Add(new UpdateEntry() {
			Title = "Verbessertes Routing",
			Description = "Wir haben einige wichtige Verbesserungen vorgenommen: Das Routing auf der Projekte-Seite wurde angepasst, um die Navigation zu vereinfachen. Darüber hinaus läuft das Tab-Handling jetzt über generische Methoden, was den Code flexibler und wartungsfreundlicher macht. Außerdem öffnet die Suchfunktion auf der Projektübersicht die Ergebnisse nun in einem separaten Tab, was die Nutzung der Suchergebnisse komfortabler gestaltet und das Arbeiten mit mehreren Projekten erleichtert.",
			Tags = ["Projekte", "Projekt-Explorer", "Routing", "Dokumente", "Tab-Handling"],
			Version = "0.0.8.50",
			ReleaseDate = new DateTime(2024, 10, 21),
			Improvements = ["Routing auf der Projekte-Seite wurde angepasst.", "Tab-Handling verläuft jetzt über generische Methoden.", "Das Suchen auf der Projektübersicht öffnet die Suche in einem anderen Tab.",],
			Fixes = ["Das Runterladen und Einsehen von Dokumenten innerhalb des Projekt-Explorers wurde auf Linux-Systemen behoben.", "Die Suche in der Projektübersicht ist jetzt solange blockiert, bis ein Suchbegriff eingegeben wurde."]
		});
		
		// Sorting must happen before the next line so that the complete set shares the same
		// descending order.
		SortUpdatesByVersion();
		// This assigns a reference to the same list, not a copy, so any in-place change to this
		// list also changes _backUpEntries.
		_backUpEntries = _entries;
		// Requests a render so the newly filled list is drawn.
		StateHasChanged();
	}
}
