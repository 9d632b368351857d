/*
 * Exercises ReflectionHelper and CachedReflectionFunctions on a small nested model of orders,
 * customers and addresses. Expressions are turned into the last property name, a dotted path, or a
 * path prefixed with the full type name. Dotted paths are resolved back into one PropertyInfo per
 * step. An IExtendedTypeProvider can swap a declared type for a derived one while a path is
 * walked. A list property continues on its element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Generics;
using galvotor.Library.Reflection;
using Xunit;

namespace galvotor.Tests.Reflection
{
    public class ReflectionTests
    {
        public class Address
        {
            public string City { get; set; }
        }

        public class Customer
        {
            public Address Address { get; set; }
            public int Number { get; set; }
        }

        public class ExtendedCustomer : Customer
        {
            public string CustomField { get; set; }
        }

        public class Order
        {
            public Customer Customer { get; set; }
            public List<Customer> Customers { get; set; }
        }

        /// <summary>
        /// Maps Customer to ExtendedCustomer and returns every other type unchanged, so a path can
        /// reach properties declared only on the derived type.
        /// </summary>
        private class ExtendingProvider : IExtendedTypeProvider
        {
            public Type GetExtendedType(Type type)
            {
                return type == typeof(Customer) ? typeof(ExtendedCustomer) : type;
            }
        }

        [Fact]
        public void NestedExpressionGivesTheLastNameAndTheFullPath()
        {
            Assert.Equal("City", ReflectionHelper.GetPropertyNameFromExpression<Order>(o => o.Customer.Address.City));
            Assert.Equal("Number", ReflectionHelper.GetPropertyNameFromExpression<Order>(o => o.Customer.Number));
            Assert.Equal("Customer.Address.City", ReflectionHelper.GetPropertyNameWithPath<Order>(o => o.Customer.Address.City));
            // The body comes from an explicitly typed lambda. The expected result is the full type
            // name, an underscore, then the path without the lambda parameter.
            Assert.Equal(typeof(Order).FullName + "_Customer.Number", ReflectionHelper.GetMemberNameWithTypeAndPath(((System.Linq.Expressions.Expression<Func<Order, object>>)(o => o.Customer.Number)).Body));
        }

        [Fact]
        public void PathFromAnExpressionResolvesBackToOnePropertyPerStep()
        {
            // The path is built from an expression and then resolved again. Customer.Address.City
            // gives three properties, each looked up on the type returned by the step before.
            var path = ReflectionHelper.GetPropertyNameWithPath<Order, string>(o => o.Customer.Address.City);

            var properties = CachedReflectionFunctions.GetPropertiesFromPath(typeof(Order), path);

            Assert.Equal(new[] { typeof(Order).GetProperty("Customer"), typeof(Customer).GetProperty("Address"), typeof(Address).GetProperty("City") }, properties);
            // An unknown segment makes the whole result null. An empty path gives an empty,
            // non-null sequence.
            Assert.Null(CachedReflectionFunctions.GetPropertiesFromPath(typeof(Order), "Customer.Missing"));
            Assert.Empty(CachedReflectionFunctions.GetPropertiesFromPath(typeof(Order), ""));
        }

        [Fact]
        public void ExtendedTypesAndCollectionsAreFollowedAlongThePath()
        {
            // A custom field exists only on the extended (runtime) type of Customer.
            var properties = CachedReflectionFunctions.GetPropertiesFromPath(typeof(Order), "Customer.CustomField", new ExtendingProvider());
            // ReflectedType is ExtendedCustomer because the provider replaced Customer before
            // CustomField was looked up. Without the provider, the same path gives null.
            Assert.Equal(typeof(ExtendedCustomer), properties.Last().ReflectedType);
            Assert.Null(CachedReflectionFunctions.GetPropertiesFromPath(typeof(Order), "Customer.CustomField"));

            // A list property continues on its element type and is not one to one.
            var chain = ReflectionHelper.GetPropertyInfosFromPath(typeof(Order), "Customers.Address.City");
            // Each Path is cumulative, and Address is found on Customer, the element type of the
            // List, not on the List type.
            Assert.Equal(new[] { "Customers", "Customers.Address", "Customers.Address.City" }, chain.Select(c => c.Path));
            // The list property is described as not one to one, with Customer as its single type.
            Assert.False(ReflectionHelper.GetSingleTypeDescription(chain[0].PropertyInfo).IsOneToOne);
            Assert.Equal(typeof(Customer), ReflectionHelper.GetSingleTypeDescription(chain[0].PropertyInfo).Type);
        }
    }
}
