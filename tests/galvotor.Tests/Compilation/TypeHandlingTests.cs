/*
 * Round-trips objects through SerializationHandler. Serialize takes a CLR type and a list of its
 * instances, and DeSerialize returns a container whose Type is a different type from the one sent
 * and whose Data holds the values read into it. The tests reach the received type only by
 * reflection and check its property types, scalar values, nested objects and lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.TypeHandling;
using galvotor.Library.TypeHandling.Classes;
using Xunit;

namespace galvotor.Tests.Compilation
{
    /// <summary>
    /// Type handling: a type description and its data as JSON; the receiver compiles a matching type
    /// (CodeDom) and reads the data into it.
    /// </summary>
    public class TypeHandlingTests
    {
        /// <summary>
        /// The sent type has a string, a nullable int, a nested class, a list of that class and an
        /// object-typed property, and each is checked after the trip.
        /// </summary>
        public class Order
        {
            public string Number { get; set; }
            public int? Quantity { get; set; }
            public Customer Customer { get; set; }
            public List<Customer> Contacts { get; set; }
            public object Note { get; set; }
        }

        public class Customer
        {
            public string Name { get; set; }
        }

        public class Tagged
        {
            public List<string> Tags { get; set; }
            public List<int> Counts { get; set; }
            public int[] Scores { get; set; }
        }

        [Fact]
        public void ListsOfStringsAndNumbersTravelAsListsOfTheirValues()
        {
            var sent = SerializationHandler.Serialize(typeof(Tagged), new List<Tagged> { new Tagged { Tags = new List<string> { "a", "b" }, Counts = new List<int> { 7 }, Scores = new[] { 1, 2 } } });
            DeSerializationContainer received = SerializationHandler.DeSerialize(sent);

            // Property types are checked apart from the values: lists of strings and ints keep
            // their generic list type on the receiving side.
            Assert.Equal(typeof(List<string>), received.Type.GetProperty("Tags").PropertyType);
            Assert.Equal(typeof(List<int>), received.Type.GetProperty("Counts").PropertyType);
            object tagged = received.Data.Cast<object>().Single();
            Assert.Equal(new List<string> { "a", "b" }, received.Type.GetProperty("Tags").GetValue(tagged));
            Assert.Equal(new List<int> { 7 }, received.Type.GetProperty("Counts").GetValue(tagged));
            // Assert.Equal compares sequences element by element, so this holds for the values 1
            // and 2 whatever collection type Scores is read into.
            Assert.Equal(new List<int> { 1, 2 }, received.Type.GetProperty("Scores").GetValue(tagged));
        }

        [Fact]
        public void DataTravelsWithItsTypeAndIsReadIntoACompiledType()
        {
            var orders = new List<Order>
            {
                new Order { Number = "A1", Quantity = 3, Customer = new Customer { Name = "Smith" }, Contacts = new List<Customer> { new Customer { Name = "Jones" } }, Note = "urgent" }
            };

            SerializationContainer sent = SerializationHandler.Serialize(typeof(Order), orders);
            DeSerializationContainer received = SerializationHandler.DeSerialize(sent);

            Assert.Equal("Order", received.Type.Name);
            // The name survives, but the type object differs from typeof(Order), so the data is
            // held in a type built on the receiving side.
            Assert.NotEqual(typeof(Order), received.Type);
            Assert.Equal(typeof(int?), received.Type.GetProperty("Quantity").PropertyType);
            object order = received.Data.Cast<object>().Single();
            Assert.Equal("A1", received.Type.GetProperty("Number").GetValue(order));
            Assert.Equal("urgent", received.Type.GetProperty("Note").GetValue(order));
            // The nested object's type is not known to this code at compile time, so its Name is
            // read by reflection on its runtime type.
            object customer = received.Type.GetProperty("Customer").GetValue(order);
            Assert.Equal("Smith", customer.GetType().GetProperty("Name").GetValue(customer));
            // Only the count of contacts is checked, through the non-generic IList.
            var contacts = (IList)received.Type.GetProperty("Contacts").GetValue(order);
            Assert.Equal(1, contacts.Count);
        }
    }
}
