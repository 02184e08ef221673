/*
 * Reads a CSV file with a header row into an array of the given type. It creates one new instance
 * per row and fills the public fields named by the headers. A missing file logs an error and
 * yields an empty array.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using CsvHelper;
using UnityEngine;

public static class CSVReader
{
    public static object GetObects(Type type, string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("CSV file not found: " + path);
            return Array.CreateInstance(type, 0);
        }
        var rows = new System.Collections.ArrayList();
        using (var reader = new StreamReader(path))
        using (var csv = new CsvReader(reader, CultureInfo.InvariantCulture))
        {
            csv.Read();
            csv.ReadHeader();
            string[] header = csv.HeaderRecord;
            while (csv.Read())
            {
                object row = Activator.CreateInstance(type);
                for (int i = 0; i < header.Length; i++)
                {
                    // Header names are trimmed before the field lookup. Columns with no matching
                    // public instance field are skipped.
                    FieldInfo field = type.GetField(header[i].Trim());
                    string value = csv.GetField(i);
                    if (field == null || value == null)
                    {
                        continue;
                    }
                    // String fields keep the raw cell. Other fields get the trimmed cell converted
                    // with invariant culture, and a blank cell leaves the field at its default.
                    if (field.FieldType == typeof(string))
                    {
                        field.SetValue(row, value);
                    }
                    else if (value.Trim() != string.Empty)
                    {
                        field.SetValue(row, Convert.ChangeType(value.Trim(), field.FieldType, CultureInfo.InvariantCulture));
                    }
                }
                rows.Add(row);
            }
        }
        return rows.ToArray(type);
    }
}
