/*
 * Checks the wire format against protobuf-net. Every concrete contract type registered in the
 * serializer's private type table gets forty reflection-built samples. For each sample, the
 * precompiled serializer must write the same bytes as the runtime model, and reading those bytes
 * back must give an object that rewrites identically. Sample fills objects recursively, member by
 * member, and uses Includes to pick concrete subtypes for abstract members and list items. A
 * second test checks the exact payload bytes of one request built through the shared core, then
 * round-trips a status packet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;
using taltalia.enums;
using taltalia.network;
using taltalia.network.data;
using taltalia.serializers;
using Xunit;

public class WirePacketTests
{
    /// <summary>
    /// This reads a private static field by name, so if the field is renamed the type initializer
    /// throws and every test in the class fails.
    /// </summary>
    static readonly Dictionary<Type, int> KnownTypes = (Dictionary<Type, int>)typeof(TaltaliaSerializer)
        .GetField("knownTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    public static IEnumerable<object[]> ContractTypes()
    {
        // Abstract types are left out here, but they are still exercised as members through their
        // included subtypes. Ordering by full name keeps the theory cases stable between runs.
        return KnownTypes.Keys.Where(t => !t.IsAbstract && t.IsDefined(typeof(ProtoContractAttribute), false))
            .OrderBy(t => t.FullName).Select(t => new object[] { t });
    }

    // Every enum member of the sample takes, sample after sample, each defined value of its enum.
    [Theory]
    [MemberData(nameof(ContractTypes))]
    public void PrecompiledSerializerWritesAndReadsLikeTheRuntimeModel(Type type)
    {
        var precompiled = new TaltaliaSerializer();
        // The variant shifts every number, string and date, so a field-order or encoding
        // difference that cancels out for one value still shows on another.
        for (int variant = 0; variant < 40; variant++)
        {
            object sample = Sample(type, variant, 0);
            byte[] expected = Write(RuntimeTypeModel.Default, sample);
            Assert.Equal(expected, Write(precompiled, sample));

            // The read result is checked by writing it again rather than comparing objects, which
            // avoids relying on the contract types' equality.
            object read = precompiled.Deserialize(new MemoryStream(expected), null, type);
            Assert.Equal(expected, Write(RuntimeTypeModel.Default, read));
        }
    }

    [Fact]
    public void SharedCoreBuildsAndParsesAPacket()
    {
        var core = new SharedCore(new ProtoSerializer());
        Dictionary<byte, object> built = new RequestAuth { ID = 42, Friends = new List<long> { 1, 2 }, SeaDistance = 7 }.BuildMe(core);
        // Each pair is a tag byte, (field << 3) | wire type, then a varint: 0x08 0x2A is field 1 =
        // 42; two 0x10 entries are field 2's unpacked list 1, 2; 0x18 0x07 is field 3 = 7.
        Assert.Equal(new byte[] { 0x08, 0x2A, 0x10, 0x01, 0x10, 0x02, 0x18, 0x07 }, (byte[])built[1]);

        var status = new PlayerStatusData { Status = PlayerStatus.JOINED_POOL, Size = 3 };
        PlayerStatusData parsed = core.ParseData<PlayerStatusData>(status.BuildMe(core));
        Assert.Equal(PlayerStatus.JOINED_POOL, parsed.Status);
        Assert.Equal(3, parsed.Size);
    }

    static byte[] Write(TypeModel model, object value)
    {
        var stream = new MemoryStream();
        model.Serialize(stream, value);
        return stream.ToArray();
    }

    static object Sample(Type type, int variant, int depth)
    {
        if (type == typeof(int)) return 7 + variant;
        if (type == typeof(long)) return 123456789012L + variant;
        if (type == typeof(short)) return (short)(5 + variant);
        if (type == typeof(byte)) return (byte)(3 + variant);
        if (type == typeof(double)) return 2.5 + variant;
        if (type == typeof(float)) return 1.5f + variant;
        if (type == typeof(bool)) return true;
        if (type == typeof(string)) return "s" + variant;
        if (type == typeof(DateTime)) return new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddDays(variant);
        if (type.IsEnum)
        {
            Array values = Enum.GetValues(type);
            return values.GetValue(variant % values.Length);
        }
        if (type.IsArray)
        {
            Array array = Array.CreateInstance(type.GetElementType(), 2);
            for (int i = 0; i < 2; i++) array.SetValue(Sample(type.GetElementType(), variant + i, depth + 1), i);
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var dictionary = (IDictionary)Activator.CreateInstance(type);
            Type[] args = type.GetGenericArguments();
            dictionary[Sample(args[0], variant, depth + 1)] = Sample(args[1], variant, depth + 1);
            return dictionary;
        }
        if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(ICollection<>)))
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
            Type item = type.GetGenericArguments()[0];
            List<Type> kinds = Includes(item);
            // A list gets at least two items, or one per included subtype, so three includes give
            // three items, each of a different kind with variant + i.
            for (int i = 0; i < Math.Max(2, kinds.Count); i++)
                list.Add(Sample(kinds.Count > 0 ? kinds[i % kinds.Count] : item, variant + i, depth + 1));
            return list;
        }
        // Only object construction stops at this depth; primitives and collections above it are
        // still built, so self-referencing contracts end in null members.
        if (depth > 8) return null;
        List<Type> subtypes = Includes(type);
        // An abstract type with includes becomes one of its subtypes, chosen by variant, so
        // successive variants cover each subtype in turn.
        if (type.IsAbstract && subtypes.Count > 0) type = subtypes[variant % subtypes.Count];
        object instance = Activator.CreateInstance(type, true);
        // With DeclaredOnly, each level of the hierarchy sets just its own members, so inherited
        // protobuf members are filled exactly once.
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (MemberInfo member in t.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!member.IsDefined(typeof(ProtoMemberAttribute), false)) continue;
                if (member is PropertyInfo p) p.SetValue(instance, Sample(p.PropertyType, variant, depth + 1));
                else if (member is FieldInfo f) f.SetValue(instance, Sample(f.FieldType, variant, depth + 1));
            }
        }
        return instance;
    }

    static List<Type> Includes(Type type)
    {
        return type.GetCustomAttributes<ProtoIncludeAttribute>(false).Select(a => a.KnownType).ToList();
    }
}
