/*
 * Reflection helpers for dumping objects as JSON, filling objects with random test values and
 * searching object graphs by text. PopulateWithTestData walks the public writable properties,
 * picks a value by type and recurses into nested objects and generic collections up to maxDepth;
 * GenerateTestData repeats it for fresh instances. FindAllWithText runs FilterItem on each item,
 * which tests values through ItemMatches and rebuilds collections to keep only the sub-items that
 * survive.
 */
using Newtonsoft.Json;
using DorlaBex.Shared.Attributes;
using System.Reflection;

namespace DorlaBex.Shared.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// additionalText is prepended with no separator; a null prefix prints only the JSON.
        /// </summary>
        public static void Log(this Object obj, string? additionalText = null) { Console.WriteLine(additionalText + JsonConvert.SerializeObject(obj)); }

        private static readonly string loremIpsumText =
            "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur.";
        private static readonly Random random = new Random();

        /// <summary>
        /// Fills obj, or a new T if obj is null, in place and returns it. Nested calls pass obj
        /// typed as object, but obj.GetType() reads the runtime type, so the real type's properties
        /// are filled.
        /// </summary>
        public static T PopulateWithTestData<T>(this T obj,
            int minCollectionSize = 1,
            int maxCollectionSize = 5,
            int maxDepth = 2,
            int currentDepth = 0)
            where T : new()
        {
            // Levels 0 through maxDepth are filled. With maxDepth 2, an object created at depth 3
            // comes back with constructor defaults, and so do the items of a collection found at
            // depth 2.
            if (currentDepth > maxDepth)
                return obj;

            if (obj == null)
                obj = new T();

            foreach (var property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanWrite)
                {
                    continue;
                }

                // Only Nullable<T> value types count here, so reference-type properties are never
                // assigned null by this method.
                bool isNullable = Nullable.GetUnderlyingType(property.PropertyType) != null;
                Type propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;

                // An exception for one property is logged in the catch below, and the loop moves
                // on to the next property.
                try
                {
                    var testDataAttr = property.GetCustomAttribute<Attributes.TestDataTypeAttribute>();
                    // The attribute acts only on strings. A Type other than "LongText" or
                    // "ShortText" still takes this branch and leaves the property unchanged.
                    if (testDataAttr != null && propertyType == typeof(string))
                    {
                        if (testDataAttr.Type == "LongText")
                        {
                            property.SetValue(obj, GenerateLoremIpsum(testDataAttr.Length));
                        }
                        else if (testDataAttr.Type == "ShortText")
                        {
                            property.SetValue(obj, "Kurztext Beispiel");
                        }
                    }
                    else if (propertyType == typeof(Guid))
                    {
                        // Guid is tested before the nullable coin flip, so a Guid? property always
                        // gets a fresh Guid.
                        property.SetValue(obj, Guid.NewGuid());
                    }
                    else if (isNullable && random.Next(0, 2) == 0)
                    {
                        // Other Nullable<T> properties have a one-in-two chance of null, decided
                        // before the type checks below.
                        property.SetValue(obj, null);
                    }
                    else if (propertyType == typeof(int))
                    {
                        // Random.Next has an exclusive upper bound: ints span 1 to 99, doubles 0
                        // up to but not including 100, string suffixes 1 to 999 and day offsets
                        // -100 to 99.
                        property.SetValue(obj, random.Next(1, 100));
                    }
                    else if (propertyType == typeof(double))
                    {
                        property.SetValue(obj, random.NextDouble() * 100);
                    }
                    else if (propertyType == typeof(string))
                    {
                        property.SetValue(obj, $"TestString_{random.Next(1, 1000)}");
                    }
                    else if (propertyType == typeof(DateTime))
                    {
                        property.SetValue(obj, DateTime.Now.AddDays(random.Next(-100, 100)));
                    }
                    else if (propertyType == typeof(bool))
                    {
                        property.SetValue(obj, random.Next(0, 2) == 1);
                    }
                    else if (propertyType.IsEnum)
                    {
                        Array enumValues = Enum.GetValues(propertyType);

                        if (enumValues.Length > 0)
                        {
                            object enumValue = enumValues.GetValue(random.Next(enumValues.Length));
                            property.SetValue(obj, enumValue);
                        }
                    }
                    else if (typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType.IsGenericType)
                    {
                        Type itemType = property.PropertyType.GetGenericArguments().FirstOrDefault();

                        if (itemType != null)
                        {
                            int collectionSize = random.Next(minCollectionSize, maxCollectionSize + 1);
                            // A List<> is always built, so a property whose type cannot hold a
                            // List<> throws on SetValue and is logged.
                            var itemList = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                            for (int i = 0; i < collectionSize; i++)
                            {
                                // Item types without a parameterless constructor, string among
                                // them, throw here, and the whole property is logged and left
                                // unset.
                                var item = Activator.CreateInstance(itemType);
                                itemList.Add(item.PopulateWithTestData(minCollectionSize, maxCollectionSize, maxDepth, currentDepth + 1));
                            }
                            property.SetValue(obj, itemList);
                        }
                    }
                    else if (!(propertyType.IsPrimitive || propertyType == typeof(string)))
                    {
                        var nestedObject = Activator.CreateInstance(propertyType);
                        property.SetValue(obj, nestedObject.PopulateWithTestData(minCollectionSize, maxCollectionSize, maxDepth, currentDepth + 1));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error populating property '{property.Name}' of type '{propertyType}': {ex.Message}");
                }
            }

            return obj;
        }

        private static string GenerateLoremIpsum(int length)
        {
            // A length of zero or less, or at least the text length, returns the full text; for
            // example, 11 returns "Lorem ipsum".
            if (length <= 0 || length >= loremIpsumText.Length)
                return loremIpsumText;

            return loremIpsumText.Substring(0, length);
        }

        /// <summary>
        /// Builds count new T instances, each filled from depth 0; a count of 0 or less yields an
        /// empty list.
        /// </summary>
        public static List<T> GenerateTestData<T>(this IEnumerable<T> collection,
            int count,
            int minCollectionSize = 1,
            int maxCollectionSize = 5,
            int maxDepth = 2) where T : new()
        {
            List<T> returnCollection = new List<T>();

            for (int i = 0; i < count; i++)
            {
                var instance = new T();
                var instanceWithTestData = instance.PopulateWithTestData(minCollectionSize, maxCollectionSize, maxDepth);
                returnCollection.Add(instanceWithTestData);
            }

            return returnCollection;
        }

        /// <summary>
        /// Per source item, FilterItem returns the item itself, a pruned copy or null, and the is T
        /// test drops the nulls. An empty or null search term matches nothing, so the result is
        /// empty.
        /// </summary>
        public static List<T> FindAllWithText<T>(this IEnumerable<T> collection, string searchTerm, bool keepAll = false)
        {
            var result = new List<T>();

            foreach (var item in collection)
            {
                var filteredItem = FilterItem(item, searchTerm, keepAll);
                if (filteredItem is T match)
                {
                    result.Add(match);
                }
            }

            return result;
        }

        /// <summary>
        /// Strings and value types are leaves, kept only on a match. Other objects are either
        /// returned whole (keepAll with a direct or nested match) or copied into a new instance
        /// whose list and array properties hold only the sub-items that survive. Example: a parent
        /// that does not match "abc", with three children of which one matches, yields a copy
        /// holding that one child; with keepAll, the original parent with all three children comes
        /// back.
        /// </summary>
        private static object FilterItem(object item, string searchTerm, bool keepAll)
        {
            if (item == null) return null;

            bool matches = ItemMatches(item, searchTerm);

            if (item is string || item.GetType().IsValueType)
            {
                return matches ? item : null;
            }

            if (keepAll && matches)
            {
                return item;
            }

            var type = item.GetType();
            // The runtime type needs a public parameterless constructor; any other type makes
            // Activator throw out of FindAllWithText.
            var clonedItem = Activator.CreateInstance(type);
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            bool hasIncludedNestedItems = false;

            foreach (var property in properties)
            {
                if (!property.CanRead || !property.CanWrite) continue;
                var propertyValue = property.GetValue(item);

                if (propertyValue is System.Collections.IEnumerable enumerable && !(propertyValue is string))
                {
                    // The element type is the first generic argument or the array element type. An
                    // enumerable with neither is skipped, and one that is neither an IList nor an
                    // array matches no branch below; both stay at default in the copy.
                    Type elementType = property.PropertyType.IsGenericType
                        ? property.PropertyType.GetGenericArguments()[0]
                        : property.PropertyType.GetElementType();

                    if (elementType == null) continue;

                    // Arrays implement IList too, so the IsArray test sends them to the branch
                    // below.
                    if (typeof(System.Collections.IList).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsArray)
                    {
                        Type listType = typeof(List<>).MakeGenericType(elementType);
                        var newList = (System.Collections.IList)Activator.CreateInstance(listType);

                        foreach (var subItem in enumerable)
                        {
                            var filteredSubItem = FilterItem(subItem, searchTerm, keepAll);
                            if (filteredSubItem != null)
                            {
                                newList.Add(filteredSubItem);
                                hasIncludedNestedItems = true;
                            }
                        }

                        // Assigned even when empty: an item that matches by itself but none of
                        // whose nested items do keeps an empty list, not null.
                        property.SetValue(clonedItem, newList);
                    }
                    else if (property.PropertyType.IsArray)
                    {
                        List<object> tempList = new List<object>();

                        foreach (var subItem in enumerable)
                        {
                            var filteredSubItem = FilterItem(subItem, searchTerm, keepAll);
                            if (filteredSubItem != null)
                            {
                                tempList.Add(filteredSubItem);
                                hasIncludedNestedItems = true;
                            }
                        }

                        // Unlike a list, an array property with no surviving elements stays null
                        // in the copy.
                        if (tempList.Count > 0)
                        {
                            Array newArray = Array.CreateInstance(elementType, tempList.Count);

                            for (int i = 0; i < tempList.Count; i++)
                            {
                                newArray.SetValue(tempList[i], i);
                            }

                            property.SetValue(clonedItem, newArray);
                        }
                    }
                }
                else
                {
                    property.SetValue(clonedItem, propertyValue);
                }
            }

            // keepAll with a nested hit returns the untouched original, so its collections also
            // keep the sub-items that do not match.
            if (keepAll && hasIncludedNestedItems)
            {
                return item;
            }

            return matches || hasIncludedNestedItems ? clonedItem : null;
        }

        private static bool ItemMatches(object item, string searchTerm)
        {
            // Only the item's own public readable properties are tested, case-insensitively
            // against their ToString text; matches deeper down are found through FilterItem's
            // recursion.
            if (item == null || string.IsNullOrEmpty(searchTerm))
                return false;

            var properties = item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var property in properties)
            {
                if (!property.CanRead) continue;
                try
                {
                    string propertyValue = property.GetValue(item)?.ToString();
                    if (propertyValue != null && propertyValue.Contains(searchTerm, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }
    }
}
