/*
 * Turns template rows, sold items and document names into fixed-width text lines for a printer.
 * FormatComments walks each row's contents and resolves every content into text items through
 * GetItems and GetRows, which give either localized literals or formatted property values read by
 * reflection. It then lays those items out by alignment into lines of the given width where they
 * fit. Pending text and its alignment are carried from item to item, so left, centered and right
 * parts can share one line. SplitTextByLineLenght and the SetTextPosition helpers do the final
 * cutting and padding, and a NotSetException raised while resolving values drops the whole row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Exceptions;
using PrinterService.Models.Templates;

namespace PrinterService.Helpers
{
  /// <summary>
  /// T only constrains the object passed to FormatComments; its values are read by reflection, so
  /// any reference type can be printed.
  /// </summary>
  internal static class PrintHelper<T> where T : class
  {
    /// <summary>
    /// Returns the lines for all rows in order, or an empty array when obj or rows is null or the
    /// width is not positive. Within a row, getNext holds text not yet written and lastAlignment
    /// holds its alignment. joinString holds JoinRight pieces, glued without separators and printed
    /// right-aligned. Each new item either merges into the pending text, shares a line with it, or
    /// forces it out first.
    /// </summary>
    public static string[] FormatComments(T obj, int lineLenght, IEnumerable<RowModel> rows)
    {
      if (obj == null || lineLenght <= 0 || rows == null)
      {
        return new string[0];
      }

      var res = new List<string>();
      // The centre column used to place centered pieces; with width 41 it is 20.
      var halfLine = lineLenght / 2;
      foreach (var rowModel in rows)
      {
        var joinString = string.Empty;
        var getNext = string.Empty;
        var lastAlignment = AlignmentEnum.Left;
        var list = new List<string>();

        // The row's lines are collected in list and added to res only after every content has
        // resolved. A NotSetException from GetRows therefore discards the row entirely, including
        // lines already built for it.
        try
        {
          foreach (var contentModel in rowModel.Contents)
          {
            var items = GetItems(contentModel, obj);
            foreach (var item in items)
            {
              // A content that expands to several values, such as a collection property, flushes
              // the pending text before each value so the values do not merge. With nothing
              // pending, this still adds one blank padded line.
              if (items.Length > 1)
              {
                list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                getNext = string.Empty;
                lastAlignment = AlignmentEnum.Left;
              }

              switch (item.Item2)
              {
                // Left: any pending joined text is written right-aligned first. The item then
                // starts new pending text, or replaces pending text of another alignment after
                // writing that out, or is appended with a space to pending left text.
                case AlignmentEnum.Left:
                  if (!string.IsNullOrEmpty(joinString))
                  {
                    list.Add(joinString.PadLeft(lineLenght));
                    joinString = string.Empty;
                  }

                  if (string.IsNullOrWhiteSpace(getNext))
                  {
                    getNext = item.Item1;
                    lastAlignment = AlignmentEnum.Left;
                  }
                  else if (lastAlignment != AlignmentEnum.Left)
                  {
                    list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                    getNext = item.Item1;
                    lastAlignment = AlignmentEnum.Left;
                  }
                  else
                  {
                    getNext = getNext + " " + item.Item1;
                  }

                  break;

                // Right: a right item tries to finish the line begun by the pending text.
                case AlignmentEnum.Right:
                  if (!string.IsNullOrEmpty(joinString))
                  {
                    list.Add(joinString.PadLeft(lineLenght));
                    joinString = string.Empty;
                  }

                  if (string.IsNullOrWhiteSpace(getNext))
                  {
                    getNext = item.Item1;
                    lastAlignment = AlignmentEnum.Right;
                  }
                  else if (lastAlignment == AlignmentEnum.Left)
                  {
                    // Left text and a right item share one line when they fit with a space between
                    // them. With width 10, "Sum" and "5.00" give "Sum" followed by "5.00" padded
                    // to 7, i.e. "Sum   5.00". Otherwise the left text is written and the item
                    // waits.
                    if (getNext.Length + 1 + item.Item1.Length > lineLenght)
                    {
                      list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                      getNext = item.Item1;
                      lastAlignment = AlignmentEnum.Right;
                    }
                    else
                    {
                      list.Add(getNext + item.Item1.PadLeft(lineLenght - getNext.Length));
                      getNext = string.Empty;
                      lastAlignment = AlignmentEnum.Left;
                    }
                  }
                  else if (lastAlignment == AlignmentEnum.Center)
                  {
                    if (!string.IsNullOrEmpty(joinString))
                    {
                      list.Add(joinString.PadLeft(lineLenght - joinString.Length));
                      joinString = string.Empty;
                    }

                    // The centered text keeps its centre at halfLine, so only its right half, a
                    // space and the item must fit in the right half of the line. With width 20,
                    // centered "AB" and right "X": 1 + 1 + 1 is at most 10, so "AB" is padded to
                    // 11 characters, and " " plus "X" padded to 8 completes the 20.
                    if (getNext.Length / 2 + 1 + item.Item1.Length > halfLine)
                    {
                      list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                      getNext = item.Item1;
                      lastAlignment = AlignmentEnum.Right;
                    }
                    else
                    {
                      getNext = getNext.PadLeft(halfLine + getNext.Length / 2);
                      list.Add(getNext + " " + item.Item1.PadLeft(lineLenght - getNext.Length - 1));
                      getNext = string.Empty;
                      lastAlignment = AlignmentEnum.Left;
                    }
                  }
                  else if (lastAlignment == AlignmentEnum.Right)
                  {
                    // Consecutive right items collect with spaces between them and are
                    // right-aligned together when flushed.
                    getNext = getNext + " " + item.Item1;
                    lastAlignment = AlignmentEnum.Right;
                  }
                  else
                  {
                    // Reached for the combined Left|Center state and for JoinRight. When the item
                    // does not fit, the pending text is written as it stands, without padding.
                    if (getNext.Length + 1 + item.Item1.Length > lineLenght)
                    {
                      list.Add(getNext);
                      getNext = item.Item1;
                      lastAlignment = AlignmentEnum.Right;
                    }
                    else
                    {
                      list.Add(getNext + item.Item1.PadLeft(lineLenght - getNext.Length));
                      getNext = string.Empty;
                      lastAlignment = AlignmentEnum.Left;
                    }
                  }

                  break;

                // Center: pieces are placed so their middle falls on halfLine.
                case AlignmentEnum.Center:
                  if (!string.IsNullOrEmpty(joinString))
                  {
                    list.Add(joinString.PadLeft(lineLenght));
                    joinString = string.Empty;
                  }

                  if (string.IsNullOrWhiteSpace(getNext))
                  {
                    getNext = item.Item1;
                    lastAlignment = AlignmentEnum.Center;
                  }
                  else if (lastAlignment == AlignmentEnum.Left)
                  {
                    // A left text and a centered item share a line only when the left text plus a
                    // space ends before the item's first character. With width 20, left "Ab" and
                    // centered "XY": 2 + 1 + 1 is at most 10, so "XY" is padded to 9 and getNext
                    // becomes "Ab", seven spaces and "XY", 11 characters long.
                    if (getNext.Length + 1 + item.Item1.Length / 2 > lineLenght / 2)
                    {
                      list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                      getNext = item.Item1;
                      lastAlignment = AlignmentEnum.Center;
                    }
                    else
                    {
                      getNext += item.Item1.PadLeft(halfLine + item.Item1.Length / 2 - getNext.Length);
                      // This combined value marks text already laid out with left and centered
                      // parts. A later Right item can still be placed after it, and at the end of
                      // the row it is written left-aligned.
                      lastAlignment = AlignmentEnum.Left | AlignmentEnum.Center;
                    }
                  }
                  else if (lastAlignment == AlignmentEnum.Center)
                  {
                    getNext = getNext + " " + item.Item1;
                    lastAlignment = AlignmentEnum.Center;
                  }
                  else
                  {
                    list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                    getNext = item.Item1;
                    lastAlignment = AlignmentEnum.Center;
                  }

                  break;

                // JoinRight: items are concatenated with no separator into joinString, which is
                // later right-aligned, either alone on its line or after pending left text.
                case AlignmentEnum.JoinRight:
                  // The first item seeds joinString; for pending Left text, the inner switch then
                  // decides whether both can share a line.
                  if (string.IsNullOrWhiteSpace(joinString))
                  {
                    joinString = item.Item1;
                  }

                  switch (lastAlignment)
                  {
                    case AlignmentEnum.Left:
                      if (getNext.Length + joinString.Length <= lineLenght)
                      {
                        lastAlignment = AlignmentEnum.JoinRight;
                      }
                      else
                      {
                        list.Add(getNext.PadRight(lineLenght));
                        getNext = string.Empty;
                        lastAlignment = AlignmentEnum.JoinRight;
                      }

                      break;

                    case AlignmentEnum.JoinRight:
                      // With no left text pending, the joined text may grow to the full width.
                      if (string.IsNullOrEmpty(getNext))
                      {
                        if (joinString.Length + item.Item1.Length <= lineLenght)
                        {
                          joinString += item.Item1;
                          lastAlignment = AlignmentEnum.JoinRight;
                        }
                        else
                        {
                          // The current joined text goes on its own line and the item that did not
                          // fit starts the next joined text.
                          list.Add(joinString.PadLeft(lineLenght));
                          joinString = item.Item1;
                        }
                      }
                      else if (getNext.Length + joinString.Length + item.Item1.Length <= lineLenght)
                      {
                        // Otherwise left text and joined text together must fit; if they do not,
                        // the left text is written on its own line and the joined text is checked
                        // alone.
                        joinString += item.Item1;
                        lastAlignment = AlignmentEnum.JoinRight;
                      }
                      else
                      {
                        list.Add(getNext.PadRight(lineLenght));
                        getNext = string.Empty;
                        if (joinString.Length + item.Item1.Length <= lineLenght)
                        {
                          joinString += item.Item1;
                          lastAlignment = AlignmentEnum.JoinRight;
                        }
                        else
                        {
                          list.Add(joinString.PadLeft(lineLenght));
                          lastAlignment = AlignmentEnum.JoinRight;
                          joinString = item.Item1;
                        }
                      }

                      break;
                  }

                  break;

                // Iteration: fills a whole line with a repeated pattern, after writing out any
                // joined and pending text.
                case AlignmentEnum.Iteration:
                  if (!string.IsNullOrEmpty(joinString))
                  {
                    list.Add(joinString.PadLeft(lineLenght));
                    joinString = string.Empty;
                  }

                  if (!string.IsNullOrWhiteSpace(getNext))
                  {
                    list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
                  }

                  getNext = item.Item1;
                  // Repeats the pattern until it covers the line, then cuts it to width; "-=" with
                  // width 5 gives "-=-=-". An empty pattern gives a blank line.
                  while (getNext.Length < lineLenght && !string.IsNullOrEmpty(item.Item1))
                  {
                    getNext += item.Item1;
                  }

                  list.Add(getNext.PadRight(lineLenght).Substring(0, lineLenght));
                  getNext = string.Empty;
                  lastAlignment = AlignmentEnum.Left;
                  break;
              }
            }
          }

          // At the end of the row, pending left text and joined text share one last line when they
          // fit. With width 12, "Tot" and "12.50" give "Tot    12.50".
          if (!string.IsNullOrWhiteSpace(getNext) && !string.IsNullOrWhiteSpace(joinString))
          {
            if (getNext.Length + joinString.Length <= lineLenght)
            {
              list.Add(getNext + joinString.PadLeft(lineLenght - getNext.Length));
              getNext = string.Empty;
              joinString = string.Empty;
            }
          }

          // Remaining pending text is written with its alignment. The combined Left|Center state
          // is written as left, and any state other than Left or Center, such as Right or
          // JoinRight, as right.
          if (!string.IsNullOrWhiteSpace(getNext))
          {
            if (lastAlignment == (AlignmentEnum.Left | AlignmentEnum.Center))
              lastAlignment = AlignmentEnum.Left;

            if (lastAlignment != AlignmentEnum.Left && lastAlignment != AlignmentEnum.Center)
              lastAlignment = AlignmentEnum.Right;
            list.AddRange(SplitTextByLineLenght(lineLenght, getNext, lastAlignment));
          }

          // Joined text that could not share a line goes on a line of its own, right-aligned.
          if (!string.IsNullOrEmpty(joinString))
          {
            list.Add(joinString.PadLeft(lineLenght));
          }
        }
        catch (NotSetException)
        {
          continue;
        }

        res.AddRange(list);
      }

      return res.ToArray();
    }

    /// <summary>
    /// The name is cut into left-aligned lines. The price, with two decimals followed by vatCh,
    /// goes right-aligned on the name's last line when it fits after a space, and on its own line
    /// otherwise. With width 20, name "Milk", price 1.5 and vatCh 'B', the result is "Milk"
    /// followed by "1.50 B" padded to 16.
    /// </summary>
    public static string[] FormatItem(IItemPrintData item, char vatCh, int lineLenght)
    {
      var res = SplitTextByLineLenght(lineLenght, item.ItemName, AlignmentEnum.Left);
      // SplitTextByLineLenght always returns at least one line, so this index exists. Trimming
      // removes the left-alignment padding so the price can follow the name.
      var lastLine = res[res.Count - 1].TrimEnd();
      if (item.Coast.HasValue)
      {
        var s = string.Format(CultureInfo.InvariantCulture, "{0:F2} {1}", item.Coast, vatCh);
        if (lastLine.Length + 1 + s.Length > lineLenght)
        {
          res.Add(s.PadLeft(lineLenght));
        }
        else
        {
          res[res.Count - 1] = lastLine + s.PadLeft(lineLenght - lastLine.Length);
        }

        // A discount line is printed only together with a price and only when the computed
        // discount is non-zero. The localized label is padded so the amount ends at the last
        // column.
        if (item.DiscountValueCalculated.HasValue && item.DiscountValueCalculated.Value != 0.0m)
        {
          var coast = string.Format(CultureInfo.InvariantCulture, "{0:F2} {1}", item.DiscountValueCalculated,
            vatCh);
          var str = LocalizationService.GetValue("strDiscount").PadRight(lineLenght - coast.Length);
          res.Add($"{str}{coast}");
        }
      }

      return res.ToArray();
    }

    /// <summary>
    /// Returns the document name centered. When IsOriginal is set, a centered original or duplicate
    /// label follows; a null IsOriginal adds no line.
    /// </summary>
    public static string[] FormatDocumentName(IExtendedPrintData item, int lineLenght)
    {
      var res = SplitTextByLineLenght(lineLenght, item.DocumentName, AlignmentEnum.Center);
      var original = item.IsOriginal.HasValue
        ? item.IsOriginal.Value ? LocalizationService.GetValue("strOriginal") : LocalizationService.GetValue("strDuplicate")
        : string.Empty;

      if (!string.IsNullOrEmpty(original))
      {
        res.AddRange(SplitTextByLineLenght(lineLenght, original, AlignmentEnum.Center));
      }

      return res.ToArray();
    }

    /// <summary>
    /// Cuts text into pieces of exactly lineLength characters, with no regard for word boundaries,
    /// and aligns only the last, shorter piece. With width 4, "abcdefghij" gives "abcd", "efgh" and
    /// "ij  " when left-aligned. Each pass removes lineLength characters, so lineLength must be
    /// positive.
    /// </summary>
    private static List<string> SplitTextByLineLenght(int lineLength, string text, AlignmentEnum alignment)
    {
      if (text.Length <= lineLength)
      {
        return new List<string>
        {
          SetTextPosition(lineLength, text, alignment)
        };
      }

      var res = new List<string>();
      while (text.Length > lineLength)
      {
        res.Add(text.Substring(0, lineLength));
        text = text.Substring(lineLength);
      }

      res.Add(SetTextPosition(lineLength, text, alignment));
      return res;
    }

    /// <summary>
    /// Right and Center are handled explicitly. Every other alignment value, including JoinRight,
    /// Iteration and combined values, is left-aligned.
    /// </summary>
    private static string SetTextPosition(int lineLenght, string text, AlignmentEnum alignment)
    {
      switch (alignment)
      {
        case AlignmentEnum.Right:
          return PutTextRightOnLine(lineLenght, text);
        case AlignmentEnum.Center:
          return PutTextCenterOnLine(lineLenght, text);
        default:
          return PutTextLeftOnLine(lineLenght, text);
      }
    }

    /// <summary>
    /// Pads the left to (width + length) / 2, so an odd leftover space falls on the right. With
    /// width 10, "abc" gives three spaces, "abc" and four spaces. Text longer than the width comes
    /// back unchanged.
    /// </summary>
    private static string PutTextCenterOnLine(int lineLenght, string text)
    {
      return text.PadLeft((lineLenght + text.Length) / 2).PadRight(lineLenght);
    }

    private static string PutTextLeftOnLine(int lineLenght, string text)
    {
      return text.PadRight(lineLenght);
    }

    private static string PutTextRightOnLine(int lineLenght, string text)
    {
      return text.PadLeft(lineLenght);
    }

    /// <summary>
    /// A TextModel content yields a single localized literal with its own alignment. Any other
    /// content is treated as a PropertyModel whose value is read from obj.
    /// </summary>
    private static Tuple<string, AlignmentEnum>[] GetItems(ContentModel content, object obj)
    {
      var textContent = content.Item as TextModel;
      if (textContent != null)
      {
        return new[] {new Tuple<string, AlignmentEnum>(LocalizationService.GetValue(textContent.Content), textContent.Alignment)};
      }

      return GetRows(content.Item as PropertyModel, obj).ToArray();
    }

    /// <summary>
    /// Converts one property value into text items appended to collection, which is shared across
    /// the recursion. getProperty is false when obj is already the value, as for collection
    /// elements. With IgnoreRowOnDefaultValue set, a null, a zero, a default DateTime or an empty
    /// localized string throws NotSetException, and FormatComments then drops the whole row.
    /// </summary>
    private static List<Tuple<string, AlignmentEnum>> GetRows(PropertyModel item, object obj, bool getProperty = true,
      List<Tuple<string, AlignmentEnum>> collection = null)
    {
      if (collection == null) collection = new List<Tuple<string, AlignmentEnum>>();
      var result = string.Empty;
      var alignment = AlignmentEnum.Left;

      var val = getProperty ? GetProperty(item.Name, obj) : obj;
      var format = FormatHelper.GetStringFormat(item.Format);
      if (val == null && item.IgnoreRowOnDefaultValue) throw new NotSetException();

      if (val is decimal)
      {
        if ((decimal) val == 0.0m && item.IgnoreRowOnDefaultValue) throw new NotSetException();
        // Numbers are rounded to Precision and formatted with the invariant culture. If
        // FormatHelper.TestFormat rejects the format for one argument, "WRONG FORMAT" and the
        // property name are printed instead.
        val = Math.Round((decimal) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (decimal) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is decimal?)
      {
        if (val == null) val = 0;
        val = Math.Round((decimal) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (decimal) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is double)
      {
        if ((double) val == 0.0d && item.IgnoreRowOnDefaultValue) throw new NotSetException();
        val = Math.Round((double) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (double) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is double?)
      {
        if (val == null) val = 0;
        val = Math.Round((double) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (double) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is float)
      {
        if ((float) val == 0.0f && item.IgnoreRowOnDefaultValue) throw new NotSetException();
        // A float is widened to double before rounding and formatting.
        val = Math.Round((double) (float) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (double) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is float?)
      {
        if (val == null) val = 0;
        val = Math.Round((double) (float) val, item.Precision);
        collection.Add(new Tuple<string, AlignmentEnum>(
          FormatHelper.TestFormat(format, 1)
            ? string.Format(CultureInfo.InvariantCulture, format, (double) val)
            : $"WRONG FORMAT {item.Name}", item.Alignment));
        return collection;
      }

      if (val is DateTime)
      {
        // Unlike the numbers, DateTime is formatted with the current culture.
        if ((DateTime) val == new DateTime() && item.IgnoreRowOnDefaultValue) throw new NotSetException();
        collection.Add(
          new Tuple<string, AlignmentEnum>(string.Format(format, (DateTime) val), item.Alignment));
        return collection;
      }

      if (val is DateTime?)
      {
        // A missing nullable date drops the row whether or not IgnoreRowOnDefaultValue is set.
        if (val == null) throw new NotSetException();
        collection.Add(
          new Tuple<string, AlignmentEnum>(((DateTime) (val as DateTime?)).ToString(format), item.Alignment));
        return collection;
      }

      if (val is IFormatableObject)
      {
        var v = val as IFormatableObject;
        // A Format on the template property replaces the object's own format. The object itself is
        // changed, so the new format stays on it after this call.
        v.Format = item.Format ?? v.Format;
        collection.Add(new Tuple<string, AlignmentEnum>(v.ToString(), item.Alignment));
        return collection;
      }

      if (val != null)
      {
        // Strings are checked before IEnumerable because a string is also an enumerable of
        // characters; otherwise it would be split into one item per character. The string goes
        // through LocalizationService.GetValue before formatting.
        if (val is string)
        {
          var res = LocalizationService.GetValue((string) val);
          if (string.IsNullOrEmpty(res) && item.IgnoreRowOnDefaultValue) throw new NotSetException();
          if (!FormatHelper.TestFormat(format, 1))
          {
            collection.Add(new Tuple<string, AlignmentEnum>($"WRONG FORMAT {item.Name}", item.Alignment));
            return collection;
          }

          collection.Add(
            new Tuple<string, AlignmentEnum>(string.Format(CultureInfo.InvariantCulture, format, res),
              item.Alignment));
          return collection;
        }

        // A collection is expanded element by element with the same template property, each
        // element adding its own item. Execution then falls through to the final add.
        if (val is System.Collections.IEnumerable)
        {
          var array = val as System.Collections.IEnumerable;
          foreach (var o in array)
          {
            GetRows(item, o, false, collection);
          }
        }
        else
        {
          collection.Add(new Tuple<string, AlignmentEnum>(
            FormatHelper.TestFormat(format, 1)
              ? string.Format(CultureInfo.InvariantCulture, format, val)
              : $"WRONG FORMAT {item.Name}", item.Alignment));
          return collection;
        }
      }

      // Reached for a null value without the ignore flag, and after a collection has been
      // expanded; it adds one empty left-aligned item. An empty collection therefore yields only
      // this item.
      collection.Add(new Tuple<string, AlignmentEnum>(result, alignment));
      return collection;
    }

    /// <summary>
    /// Resolves a dot-separated path such as "A.B" by reading public readable property A of obj and
    /// then B of that value, matching names exactly. A blank name, a null object at any step, or a
    /// missing property gives null.
    /// </summary>
    private static object GetProperty(string name, object obj)
    {
      if (string.IsNullOrWhiteSpace(name) || obj == null) return null;

      int indexOf;
      if ((indexOf = name.IndexOf('.')) != -1)
      {
        var currentPart = name.Substring(0, indexOf);
        var property = obj.GetType().GetProperties().FirstOrDefault(p => p.CanRead && p.Name == currentPart);
        if (property == null) return null;

        var otherPart = name.Substring(indexOf + 1);
        return GetProperty(otherPart, property.GetValue(obj, null));
      }

      var prop = obj.GetType().GetProperties().FirstOrDefault(p => p.CanRead && p.Name == name);
      if (prop == null) return null;
      return prop.GetValue(obj, null);
    }
  }
}
