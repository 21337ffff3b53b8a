using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

// Accounts, buckets and listings against the S3 stand-in, through the program's own requests and worker pool.
public class S3JobTests
{
    static S3JobTests() { TestHost.Init(); }

    // The account of the tests, signing with SigV4 or SigV2 (MaxCount is the signature version).
    private static ClientSession Account(string secret = "S3RVER", int signatureVersion = 4)
    {
        ClientSession account = ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", secret);
        account.MaxCount = signatureVersion;
        return account;
    }

    [Fact]
    public void SigV4SignatureMatchesTheDocumentedExample()
    {
        var account = new ClientSession { Pattern = "AKIAIOSFODNN7EXAMPLE", Filter = "wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKEY" };
        const string emptyHash = "e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855";
        var headers = new SortedDictionary<string, string>
        {
            { "Host", "examplebucket.s3.amazonaws.com" }, { "Range", "bytes=0-9" },
            { "x-amz-content-sha256", emptyHash }, { "x-amz-date", "20130524T000000Z" },
        };
        string authorization = Signer.CreateAuthorization(account, "us-east-1", "s3", "GET",
            new Uri("https://examplebucket.s3.amazonaws.com/test.txt"), new SortedDictionary<string, string>(),
            new DateTime(2013, 5, 24, 0, 0, 0, DateTimeKind.Utc), headers, emptyHash);

        Assert.Equal("AWS4-HMAC-SHA256 Credential=AKIAIOSFODNN7EXAMPLE/20130524/us-east-1/s3/aws4_request,"
            + "SignedHeaders=host;range;x-amz-content-sha256;x-amz-date,"
            + "Signature=f0e8bdb87c964420e857bd35b5d6ed310bd44f0170aba48dd91039c6036bdb41", authorization);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(2)]
    public void AccountSurvivesARestartAndListsTheBucketItCreated(int signatureVersion)
    {
        EntryStore.AddEntry(Account(signatureVersion: signatureVersion));
        EntryStore.Reload();
        Assert.Equal("S3RVER", EntryStore.FindEntry("s3rver").Filter);
        Assert.Equal(signatureVersion, EntryStore.FindEntry("s3rver").MaxCount);

        var create = new ItemSaver("created-bucket-v" + signatureVersion, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);

        var list = new DataLoadJob();
        Assert.True(WorkerPool.TryExecute(list), list.ErrorSummary);
        Assert.Contains(list.Data.Entries, e => e.Note == "created-bucket-v" + signatureVersion);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(2)]
    public void FolderListingComesInPages(int signatureVersion)
    {
        string bucket = "paged-v" + signatureVersion;
        EntryStore.AddEntry(Account(signatureVersion: signatureVersion));
        WorkerPool.TryExecute(new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true }));
        for (int i = 0; i < 5; i++)
            TestHost.PutObject(bucket, "dir/obj " + i + ".txt", "hello " + i);

        int pages = 0, items = 0;
        string done = string.Empty;
        var walker = new PageWalker(bucket, "dir/") { PageSize = 2 };
        walker.PageFetched = (s, e) => { pages++; items += e.Second.Items.Length; done += e.First.IsDone ? "y" : "n"; };

        Assert.True(WorkerPool.TryExecute(walker), walker.ErrorSummary);
        Assert.Equal(3, pages);
        Assert.Equal(5, items);
        // Only the last page is the end of the listing.
        Assert.Equal("nny", done);
    }

    [Fact]
    public void ErrorsFromS3EndTheRequestWithTheirCode()
    {
        EntryStore.AddEntry(Account());
        var missing = new PageWalker("no-such-bucket");
        Assert.False(WorkerPool.TryExecute(missing));
        Assert.Equal("NoSuchBucket", missing.statusText);

        ClientSession wrongSecret = Account("WRONG", 2);
        var denied = new DataLoadJob { session = wrongSecret };
        Assert.False(WorkerPool.TryExecute(denied));
        Assert.Equal("SignatureDoesNotMatch", denied.statusText);
    }

    [Fact]
    public void ObjectsPutGetAndDeleteSignedWithSigV2()
    {
        // The object calls of the transfer tests (which sign with SigV4), here with a SigV2 account made current.
        EntryStore.AddEntry(Account(signatureVersion: 2));
        Assert.True(WorkerPool.TryExecute(new ItemSaver("objects-v2", null, new ViewOptions { ShowHeader = true, ShowFooter = true })));
        string folder = Path.Combine(TestHost.SettingsFolder, "v2");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "a b.txt"), "signed body");

        typeof(ExportCommands).GetMethod("UploadItems", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { new NameValueEntry("objects-v2", "in"), new[] { Path.Combine(folder, "a b.txt") }, null });
        var item = new Cookie("in/a b.txt") { Size = 11 };
        string copy = Path.Combine(folder, "copy.txt");
        BaseRequest download = null;
        for (int i = 0; i < 100 && (download == null || !download.IsSucceeded); i++)
        {
            Thread.Sleep(100);
            var done = new ManualResetEvent(false);
            download = JobDispatcher.CreateJob("objects-v2", item, copy, new DelegatingResolver(), EntryStore.Current, null, (s, e) => done.Set());
            done.WaitOne(5000);
        }
        Assert.True(download.IsSucceeded, download.ErrorSummary);
        Assert.Equal("signed body", File.ReadAllText(copy));

        SyncService.StartSync("objects-v2", new[] { item }, null, false, false);
        for (int i = 0; i < 100; i++)
        {
            int count = 0;
            var list = new PageWalker("objects-v2", "in/") { PageFetched = (s, e) => count += e.Second.Items.Length };
            Assert.True(WorkerPool.TryExecute(list), list.ErrorSummary);
            if (count == 0) return;
            Thread.Sleep(100);
        }
        Assert.Fail("the object is still listed");
    }
}
