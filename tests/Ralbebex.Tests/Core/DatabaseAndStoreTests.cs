using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Core
{
    public class NoteRow : OwnedEntityBase
    {
        public string Text { get; set; }

        [Dependency, SQLite.Ignore]
        public IUnityContainer Container { get; set; }
    }

    public class NotesDatabaseService : SQLiteDatabaseService
    {
        public override List<Type> GetTables() => new List<Type> { typeof(NoteRow) };
    }

    public class StoredSession
    {
        public string Token { get; set; }
    }

    [Collection("Resolver")]
    public class DatabaseAndStoreTests
    {
        [Fact]
        public void DatabaseServiceStoresReadsAndDropsRows()
        {
            CoreTestContainer.Create(CoreTestContainer.NewFolder());
            Resolver.RegisterSingleton<IDatabaseService, NotesDatabaseService>();
            var db = Resolver.Resolve<IDatabaseService>();

            db.Insert(new NoteRow { Text = "first", OwnerId = "stop1" });
            var made = db.GetOrInsert(() => new NoteRow { Text = "made", OwnerId = "stop2" }, "SELECT * FROM NoteRow WHERE Text = ?", "made");
            var again = db.GetOrInsert(() => new NoteRow { Text = "other" }, "SELECT * FROM NoteRow WHERE Text = ?", "made");

            Assert.Equal(made.Id, again.Id);
            Assert.Equal("first", db.SelectObjByOwnerId<NoteRow>("stop1").Text);
            Assert.NotNull(db.FirstOrDefault<NoteRow>().Container);
            Assert.Equal(0, db.DeleteAll<StoredSession>());
            db.DropDatabase(true);
            Assert.Equal(0, db.GetRecordCount<NoteRow>());
        }

        [Fact]
        public void KeyValueStoreKeepsEntitiesAndValues()
        {
            CoreTestContainer.Create(CoreTestContainer.NewFolder());
            Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService>();
            var store = Resolver.Resolve<IKeyValueStoreService>();

            store.SaveEntity(new StoredSession { Token = "abc" });
            store.SaveBool("IsInspectionForHookMandatory", true);
            var session = store.GetEntity<StoredSession>();
            store.RemoveEntity<StoredSession>();

            Assert.Equal("abc", session.Token);
            Assert.Null(store.GetEntity<StoredSession>());
            Assert.True(store.GetBool("IsInspectionForHookMandatory"));
            Assert.Equal("NONE", store.GetString("VehicleSafetyCheckState", "NONE"));
        }
    }
}
