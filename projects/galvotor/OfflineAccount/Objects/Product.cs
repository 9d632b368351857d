/*
 * A product identified by a Guid, with a name and the BuildProduct records that place it in
 * builds; BuildProduct.ProductId refers back to this Id, and the list stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace galvotor.OfflineAccount.Objects
{
    public class Product
    {
        private Guid _Id;
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }


        private List<BuildProduct> _BuildProducts;

        public List<BuildProduct> BuildProducts
        {
            get { return _BuildProducts; }
            set { _BuildProducts = value; }
        }


    }
}
