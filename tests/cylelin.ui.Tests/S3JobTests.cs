using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Accounts, buckets and listings against the S3 stand-in, through the program's own requests and worker pool.
public class S3JobTests
{
    static S3JobTests() { TestHost.Init(); }

    private static ClientSession Account(string secret = "S3RVER")
    {
        return ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", secret);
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

    [Fact]
    public void AccountSurvivesARestartAndListsTheBucketItCreated()
    {
        EntryStore.AddEntry(Account());
        EntryStore.Reload();
        Assert.Equal("S3RVER", EntryStore.FindEntry("s3rver").Filter);

        var create = new ItemSaver("created-bucket", null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);

        var list = new DataLoadJob();
        Assert.True(WorkerPool.TryExecute(list), list.ErrorSummary);
        Assert.Contains(list.Data.Entries, e => e.Note == "created-bucket");
    }

    [Fact]
    public void FolderListingComesInPages()
    {
        EntryStore.AddEntry(Account());
        WorkerPool.TryExecute(new ItemSaver("paged", null, new ViewOptions { ShowHeader = true, ShowFooter = true }));
        for (int i = 0; i < 5; i++)
            TestHost.PutObject("paged", "dir/obj " + i + ".txt", "hello " + i);

        int pages = 0, items = 0;
        var walker = new PageWalker("paged", "dir/") { PageSize = 2 };
        walker.PageFetched = (s, e) => { pages++; items += e.Second.Items.Length; };

        Assert.True(WorkerPool.TryExecute(walker), walker.ErrorSummary);
        Assert.Equal(3, pages);
        Assert.Equal(5, items);
    }

    [Fact]
    public void ErrorsFromS3EndTheRequestWithTheirCode()
    {
        EntryStore.AddEntry(Account());
        var missing = new PageWalker("no-such-bucket");
        Assert.False(WorkerPool.TryExecute(missing));
        Assert.Equal("NoSuchBucket", missing.statusText);

        ClientSession wrongSecret = Account("WRONG");
        wrongSecret.MaxCount = 2;
        var denied = new DataLoadJob { session = wrongSecret };
        Assert.False(WorkerPool.TryExecute(denied));
        Assert.Equal("SignatureDoesNotMatch", denied.statusText);
    }
}
