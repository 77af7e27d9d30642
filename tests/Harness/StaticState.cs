/*
 * Lets each test begin from the static state of a fresh process. The first Restore call records
 * every static field of the game, engine-stub and start assemblies, and each later call writes
 * those values back. A list or dictionary held in a static field is also captured by its contents,
 * because a field can keep pointing at the same collection while its entries change. On restore
 * that same object is emptied and refilled. A readonly field is kept only when it holds such a
 * collection, since its reference can't be reassigned but its contents can.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Tests {
    /// <summary>
    /// Each test starts the program as a new process would: the static fields of the game, the
    /// stand-ins and the start are put back to the values they had before the first start.
    /// </summary>
    static class StaticState {
        /// <summary>
        /// Items is null for a plain value. For a list it holds the elements seen at capture, and
        /// for a dictionary it holds DictionaryEntry pairs.
        /// </summary>
        class Saved {
            public FieldInfo Field;
            public object Value;
            public object[] Items;
        }

        static List<Saved> _saved;

        public static void Restore() {
            // The first call only captures and restores nothing, so it has to run before any test
            // changes static state.
            if (_saved == null) {
                _saved = Capture();
                return;
            }
            foreach (var s in _saved) {
                var value = s.Items == null ? s.Value : Refill(s);
                // Readonly fields were refilled in place by Refill, so they are not reassigned.
                if (!s.Field.IsInitOnly) {
                    s.Field.SetValue(null, value);
                }
            }
        }

        static List<Saved> Capture() {
            var saved = new List<Saved>();
            var assemblies = new[] { typeof(Overlord).Assembly, typeof(UnityEngine.EngineHost).Assembly, typeof(Start.GameSetup).Assembly };
            foreach (var asm in assemblies) {
                foreach (var type in asm.GetTypes()) {
                    // An open generic type has no static field values to read, so it is passed
                    // over.
                    if (type.ContainsGenericParameters) {
                        continue;
                    }
                    // Running the static constructor first means the captured value is the
                    // initialized one, not the default a field holds before its type is first
                    // used.
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Constants have no storage to reset.
                        if (f.IsLiteral) {
                            continue;
                        }
                        var value = f.GetValue(null);
                        var s = new Saved { Field = f, Value = value };
                        if (value is IDictionary d) {
                            s.Items = new object[d.Count];
                            int i = 0;
                            foreach (DictionaryEntry e in d) {
                                s.Items[i++] = e;
                            }
                        } else if (value is IList l && !(value is Array)) {
                            s.Items = new object[l.Count];
                            l.CopyTo(s.Items, 0);
                        } else if (f.IsInitOnly) {
                            continue;
                        }
                        saved.Add(s);
                    }
                }
            }
            return saved;
        }

        /// <summary>The saved collection, emptied and filled with its first contents.</summary>
        static object Refill(Saved s) {
            var collection = s.Value;
            if (collection is IDictionary d) {
                d.Clear();
                foreach (DictionaryEntry e in s.Items) {
                    d[e.Key] = e.Value;
                }
            } else {
                var l = (IList)collection;
                l.Clear();
                foreach (var item in s.Items) {
                    l.Add(item);
                }
            }
            // The original collection object is returned, so every other reference to it also sees
            // the restored contents.
            return collection;
        }
    }
}
