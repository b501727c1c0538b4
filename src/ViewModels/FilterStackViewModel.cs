/*
 * Keeps a stack of book filters over one book collection, where the top filter decides what is
 * shown. A library filter over all books is pushed first and stays at the bottom, since popping
 * never removes the last entry. Each push or pop moves the IsLastInStack flag to the new top. It
 * then calls UpdateResults to refresh the top filter's sub-filters or results, and
 * UpdateBookFilters to compare those results with each book's IsFiltered flag and, when needed,
 * publish a LightBooks message on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MeltaDex.Views;
using System.Windows.Threading;
using System.Collections;
using MeltaDex.Filters;
using Caliburn.Micro;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.Common;

namespace MeltaDex.ViewModels
{
	public class FilterStackViewModel : PropertyChangedBase
	{
		public ICollection<LibraryBookViewModel> Books { get; } 

		public FilterStackViewModel(ICollection<LibraryBookViewModel> books)
		{
			Books = books;
			FilterStack = new ContinuousCollection<BookFilter>();
			DisplayResults = new ContinuousCollection<BookFilter>();
			PushFilter(new LibraryFilter(books) { IsFirstInStack = true });
		}

		public ContinuousCollection<BookFilter> FilterStack { get; private set; }
		public ContinuousCollection<BookFilter> DisplayResults { get; private set; }

		public void UpdateResults()
		{
			DisplayResults.Clear();

			BookFilter displayFilter = PeekFilter();
			if (displayFilter != null) {
				// Only a filtered filter that has sub-filters fills DisplayResults, with its
				// refreshed sub-filters; any other top filter just refreshes its own results, and
				// DisplayResults stays empty.
				if (displayFilter is FilteredBookFilter && displayFilter.HasSubFilters) {
					(displayFilter as FilteredBookFilter).RefreshSubFilters();
					DisplayResults.AddRange((displayFilter as FilteredBookFilter).SubFilters.AsEnumerable<BookFilter>());
				} else {
					displayFilter.RefreshResults();
				}
			}

		}

		public void PushFilter(BookFilter filter)
		{
			var previous = PeekFilter();
			if (previous != null) {
				// Cleared before the add, so that only the new top carries IsLastInStack.
				previous.IsLastInStack = false;
			}

			FilterStack.Add(filter);
			filter.IsLastInStack = true;
			UpdateResults();
			UpdateBookFilters();
		}

		public BookFilter PeekFilter()
		{
			if (FilterStack.Count > 0) {
				return FilterStack.Last<BookFilter>();
			} else {
				return null;
			}
		}

		public BookFilter PopFilter()
		{
			BookFilter lastInStack = FilterStack.Last<BookFilter>();
			// The bottom filter is never removed: with one entry left, the call returns it and
			// changes nothing. Last throws if the stack is empty.
			if (FilterStack.Count > 1) {
				FilterStack.RemoveAt(FilterStack.Count - 1);
				PeekFilter().IsLastInStack = true;
				UpdateResults();
				UpdateBookFilters();
			}
			return lastInStack;
		}

		public BookFilter PopToFilter(BookFilter filter)
		{
			while (FilterStack.Count > 0) {
				if (FilterStack.Last<BookFilter>() == filter) {
					return filter;
				} else {
					PopFilter();
				}
			}
			if (FilterStack.Count > 0) {
				return FilterStack.Last<BookFilter>();
			} else {
				return null;
			}
		}
		public void PushOrPopToFilter(BookFilter filter)
		{
			// A filter already on the stack is popped back to, and one among the top filter's
			// sub-filters is pushed; any other filter is ignored.
			if (FilterStack.Contains(filter)) {
				PopToFilter(filter);
			} else if (PeekFilter() is FilteredBookFilter && (PeekFilter() as FilteredBookFilter).SubFilters.Contains(filter)) {
				PushFilter(filter);
			}

		}

		public void UpdateBookFilters()
		{
			BookFilter current = PeekFilter();
			if (current == null) {
				return;
			}
			current.RefreshResults();
			if (current.Results == null) {
				return;
			}
			List<LibraryBookViewModel> results = current.Results;
			bool lightFlag = false;
			foreach (var book in Books) {
				// Set when any book is in the results with IsFiltered false, or outside them with
				// IsFiltered true; once it is set, || skips the remaining Contains checks.
				lightFlag = lightFlag || (results.Contains(book) && !book.IsFiltered) || (!results.Contains(book) && book.IsFiltered);
			}
			if (lightFlag) {
				IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.LightBooks);
			}
		}
	}
}
