/*
 * Uses reflection to test every serializable message and model class of each library copy against
 * the SmartFoxServer data types. Sample fills a new instance with values from a shared counter,
 * recursing into nested classes and two-entry lists. Wire builds the server's wire form from such
 * a sample by hand. Show renders any object as type-tagged text, so two objects can be compared as
 * strings. The theories check the PutClass/GetClass round trip, that Unpack restores fields from
 * Wire's form, that Pack writes only real fields with the sample's values, and the text Dump gives
 * for a join message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.api;
using com.renredex.goxlib.model.rummyboard;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using Xunit;

namespace Tests {
    /// <summary>
    /// The message library, both copies (rummyboard, rummymeld) and the shared classes: the
    /// PutClass/GetClass trip the app uses, Pack of the requests, Unpack of the server messages
    /// from their wire form, and Dump.
    /// </summary>
    public class MessageTests {
        // What a list field holds: message classes (by class name), card-code lists ("int[]"), strings, else ints.
        static readonly Dictionary<string, string> ListOf = new Dictionary<string, string> {
            { "players", "CPlayerS" }, { "money_updates", "CPlayerMoneyUpdateS" }, { "new_stolen", "CStealS" },
            { "shares", "CShareS" }, { "game_shop", "CItemS" }, { "game_collection", "CCollectibleS" },
            { "profile_updates", "CProfileUpdateEndS" }, { "melds", "int[]" }, { "new_melds", "int[]" },
            { "new_cheevz", "string" }, { "new_recent_cheevz", "string" }, { "achievements", "string" },
            { "recent_achievements", "string" }, { "recent_gifts", "string" }
        };

        // Fields no Unpack reads.
        static readonly string[] Unread = { };

        // Request fields that Pack must write, in each copy that has the class.
        static readonly string[] Packed = {
            "CReqdataIngameDiscard.card_code", "CReqdataItemSelect.item_index", "CReqdataIngameTrumpDeclare.token",
            "CReqdataChat.text", "CReqdataPurchase.item_id"
        };

        /// <summary>
        /// Shared by every sample and never reset, so values keep growing across the run. Each
        /// sample is compared only with copies of itself, so the exact numbers never matter.
        /// </summary>
        static int _next;

        /// <summary>The classes of a copy ("" for the shared ones), messages and models.</summary>
        static IEnumerable<Type> Classes(string copy) {
            // The shared classes sit directly in the messages and model namespaces, and a copy's
            // classes sit in those namespaces followed by the copy name.
            string suffix = copy == "" ? "" : "." + copy;
            // Takes only types in Overlord's assembly that implement SerializableSFSType, the
            // interface PutClass serializes through.
            return typeof(Overlord).Assembly.GetTypes().Where(t => typeof(SerializableSFSType).IsAssignableFrom(t)
                && (t.Namespace == "com.renredex.goxlib.messages" + suffix || t.Namespace == "com.renredex.goxlib.model" + suffix));
        }

        static bool IsRequest(Type t) {
            // Request classes start with CReq, plus the login data class, and the Unpack theory
            // skips them.
            return t.Name.StartsWith("CReq") || t.Name == "QLoginInDataS";
        }

        static FieldInfo[] Fields(Type t) {
            return t.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>A message with a distinct value in every field, lists holding two entries.</summary>
        static object Sample(Type t) {
            // Needs a public parameterless constructor. Every public instance field gets its value
            // from Value, which recurses into nested classes.
            object o = Activator.CreateInstance(t);
            foreach (var f in Fields(t)) {
                f.SetValue(o, Value(f.FieldType, t, f.Name));
            }
            return o;
        }

        static object Value(Type type, Type owner, string field) {
            // Each call takes the next counter value, so ints, longs and strings all differ, while
            // bools only follow the counter's parity.
            if (type == typeof(int)) return ++_next;
            if (type == typeof(long)) return (long)++_next;
            if (type == typeof(bool)) return ++_next % 2 == 0;
            if (type == typeof(string)) return "s" + ++_next;
            // Any other type that is not a list is treated as a nested message class and sampled
            // in turn.
            if (type != typeof(ArrayList)) return Sample(type);
            string of;
            // List fields missing from ListOf hold ints, except leaderboards_ fields, which hold
            // CLeaderS entries.
            if (!ListOf.TryGetValue(field, out of)) {
                of = field.StartsWith("leaderboards_") ? "CLeaderS" : "int";
            }
            // Profile updates in the start message use the start class instead of the end class
            // listed in ListOf.
            if (field == "profile_updates" && owner.Name == "CMessageIngameStart") {
                of = "CProfileUpdateStartS";
            }
            var list = new ArrayList();
            for (int i = 0; i < 2; i++) {
                if (of == "int") list.Add(++_next);
                else if (of == "string") list.Add("s" + ++_next);
                else if (of == "int[]") list.Add(new ArrayList { ++_next, ++_next });
                else list.Add(Sample(owner.Assembly.GetType(owner.Namespace.Replace(".messages", ".model") + "." + of)));
            }
            return list;
        }

        /// <summary>The message as the server's hand-packed wire form: each field under its own name.</summary>
        static SFSObject Wire(object o) {
            // The field's runtime value decides the Put call. Lists are told apart by their first
            // entry, which Value always supplies because it adds two.
            var data = new SFSObject();
            foreach (var f in Fields(o.GetType())) {
                object v = f.GetValue(o);
                if (v is int) data.PutInt(f.Name, (int)v);
                else if (v is long) data.PutLong(f.Name, (long)v);
                else if (v is bool) data.PutBool(f.Name, (bool)v);
                else if (v is string) data.PutUtfString(f.Name, (string)v);
                else if (v is ArrayList list && (list[0] is int)) data.PutIntArray(f.Name, list.Cast<int>().ToArray());
                else if (v is ArrayList strings && (strings[0] is string)) data.PutUtfStringArray(f.Name, strings.Cast<string>().ToArray());
                else if (v is ArrayList items) {
                    // Lists of classes and lists of meld code lists go into an SFSArray. Nested
                    // objects go through Wire again, and each meld becomes an int array.
                    var array = new SFSArray();
                    foreach (object item in items) {
                        if (item is ArrayList codes) array.AddIntArray(codes.Cast<int>().ToArray());
                        else array.AddSFSObject(Wire(item));
                    }
                    data.PutSFSArray(f.Name, array);
                }
                else data.PutSFSObject(f.Name, Wire(v));
            }
            return data;
        }

        /// <summary>Every value of a message, nested ones included, as text.</summary>
        static string Show(object o, Func<Type, FieldInfo, bool> include = null) {
            // Scalars carry their type name, so an int 5 and a long 5 render differently and fail
            // to match.
            if (o == null || o is string || o.GetType().IsPrimitive) return o == null ? "null" : o + ":" + o.GetType().Name;
            // Strings are handled above, because a string is itself IEnumerable and would
            // otherwise be split into characters.
            if (o is IEnumerable items) return "[" + string.Join(",", items.Cast<object>().Select(i => Show(i))) + "]";
            // The include filter applies only to this object's own fields, so nested objects and
            // list entries are always shown in full.
            return o.GetType().FullName + "{" + string.Join(",", Fields(o.GetType()).Where(f => include == null || include(o.GetType(), f))
                .Select(f => f.Name + "=" + Show(f.GetValue(o)))) + "}";
        }

        [Theory]
        [InlineData("rummyboard")]
        [InlineData("rummymeld")]
        [InlineData("")]
        public void EveryMessageSurvivesThePutClassGetClassTripAsItsOwnCopy(string copy) {
            // Points the serializer at the assembly that holds the message classes, so GetClass
            // can rebuild them from the data.
            DefaultSFSDataSerializer.RunningAssembly = typeof(Overlord).Assembly;
            foreach (var t in Classes(copy)) {
                object sample = Sample(t);
                var sfs = new SFSObject();
                sfs.PutClass("data", sample);

                object back = sfs.GetClass("data");

                // The exact class must come back, not a same-named class from another copy, and
                // every value must match.
                Assert.IsType(t, back);
                Assert.Equal(Show(sample), Show(back));
            }
        }

        [Theory]
        [InlineData("rummyboard")]
        [InlineData("rummymeld")]
        [InlineData("")]
        public void UnpackReadsEveryFieldFromItsOwnKey(string copy) {
            foreach (var t in Classes(copy).Where(t => !IsRequest(t) && typeof(IQWebGLWrapper).IsAssignableFrom(t))) {
                object sample = Sample(t);
                var unpacked = (IQWebGLWrapper)Activator.CreateInstance(t);

                unpacked.Unpack(Wire(sample));

                // Leaves out a class or Class.field named in Unread. With Unread empty, every
                // field must be restored.
                Func<Type, FieldInfo, bool> read = (c, f) => !Unread.Contains(c.Name) && !Unread.Contains(c.Name + "." + f.Name);
                Assert.Equal(Show(sample, read), Show(unpacked, read));
            }
        }

        [Theory]
        [InlineData("rummyboard")]
        [InlineData("rummymeld")]
        [InlineData("")]
        public void PackWritesFieldsUnderTheirOwnNames(string copy) {
            foreach (var t in Classes(copy).Where(t => typeof(IQWebGLWrapper).IsAssignableFrom(t))) {
                object sample = Sample(t);

                SFSObject packed = ((IQWebGLWrapper)sample).Pack();

                // Fields listed in Packed must be present, which applies only to the classes this
                // copy has.
                foreach (var f in Fields(t).Where(f => Packed.Contains(t.Name + "." + f.Name))) {
                    Assert.True(packed.ContainsKey(f.Name), t.FullName + " leaves out " + f.Name);
                }

                // A null result from Pack leaves no keys to check here.
                foreach (string key in packed == null ? new string[0] : packed.GetKeys()) {
                    var f = t.GetField(key);
                    Assert.True(f != null, t.FullName + " packs " + key);
                    // Each key must name a public field and carry the sample's value, read back by
                    // the field's type. Any type other than string, bool or long is read as an
                    // int.
                    object sent = f.FieldType == typeof(string) ? packed.GetUtfString(key) : f.FieldType == typeof(bool) ? packed.GetBool(key)
                        : f.FieldType == typeof(long) ? (object)packed.GetLong(key) : packed.GetInt(key);
                    Assert.Equal(f.GetValue(sample), sent);
                }
            }
        }

        [Fact]
        public void DumpListsTheJoinedPlayersAndTheTable() {
            var join = (CMessageGameJoin)Sample(typeof(CMessageGameJoin));
            // The list then holds the two sampled players, a player without a profile at index 2
            // and a null entry at index 3, and the dump must describe each kind differently.
            join.players.Add(new CPlayerS { screen_index = 3 });
            join.players.Add(null);
            // With reconnect_data null, the dump must say so.
            join.reconnect_data = null;

            string dump = join.Dump();

            var first = (CPlayerS)join.players[0];
            Assert.Contains("Player index:0 " + first.public_profile.username + "\n- scr index: " + first.screen_index, dump);
            Assert.Contains("Player index: 2 profile null", dump);
            Assert.Contains("Player index: 3 array entry null", dump);
            Assert.Contains("stake: " + join.stake + "\n", dump);
            Assert.Contains("pot: " + join.game_data.pot + "\n", dump);
            Assert.Contains("reconnect_data is null", dump);
        }
    }
}
