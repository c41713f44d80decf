/*
 * Stand-in for the two services the program talks to, which can't be had here: the member
 * service (/api/...) and the business-data service (/lib/control.siso).
 *
 * Rebuilt: login and member lookup, joining with id/e-mail checks, finding an id by name and
 * e-mail, notices, bank-transfer requests, the rows PayWeb sends, and the paged search over
 * made-up shop operators.
 * Not rebuilt: payment is a billing service, so no member ever has a paid period (/api/pay
 * always answers unpaid and a bank-transfer request is only recorded); SMS is a device this
 * program can't reach, so the phone code is written to the console instead of being sent.
 *
 * Start: dotnet run --project stubs/Server -- [port (5080)] [state folder (bin/.../state)]
 * Read-only data comes from data/; members.json, payments.json and rows.json are written to
 * the state folder after every change. Requests are handled one after another.
 */
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

class Program
{
    const string MonthlyPrice = "10000";
    const string BankName = "국민은행";
    const string AccountNumber = "000-00-0000-000";
    const string AccountHolder = "(주)예시";
    const int PageSize = 20;

    static readonly JsonSerializerOptions JsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly UTF8Encoding Utf8 = new(false);
    static string stateFolder = "";
    static JsonArray notices = new();
    static JsonArray operators = new();

    static readonly Dictionary<string, Func<JsonObject, JsonNode>> Routes = new()
    {
        ["/api/login"] = request => new JsonObject { ["result"] = FindMember(request) != null },
        ["/api/member"] = Member,
        ["/api/pay"] = request => new JsonObject
        {
            ["isPay"] = false,
            ["price"] = MonthlyPrice,
            ["bank"] = new JsonObject { ["bank_name"] = BankName, ["account_number"] = AccountNumber, ["account_holder"] = AccountHolder },
        },
        ["/api/notices"] = request => notices.DeepClone(),
        ["/api/bankpay"] = BankPay,
        ["/api/join"] = Join,
        ["/api/findaccount"] = FindAccount,
        ["/api/certphone"] = CertPhone,
        ["/api/checkid"] = request => Used("id", Str(request, "id"))
            ? Result(false, "이미 사용중인 아이디입니다.") : Result(true, "사용 가능한 아이디입니다."),
        ["/api/checkemail"] = request => Used("email", Str(request, "email"))
            ? Result(false, "이미 사용중인 이메일입니다.") : Result(true, "사용 가능한 이메일입니다."),
        ["/api/rows"] = Rows,
    };

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5080;
        stateFolder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "state");
        Directory.CreateDirectory(stateFolder);
        notices = ReadData("notices.json");
        operators = ReadData("operators.json");
        Console.OutputEncoding = Utf8;

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"listening on http://127.0.0.1:{port}/");
        while (true)
        {
            try
            {
                Handle(listener.GetContext());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    static JsonArray ReadData(string name) =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name)))!.AsArray();

    static void Handle(HttpListenerContext context)
    {
        int status = 200;
        JsonNode? answer = null;
        try
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Utf8, false, 4096, leaveOpen: true))
                body = reader.ReadToEnd();
            string path = context.Request.Url!.AbsolutePath;
            if (context.Request.HttpMethod != "POST")
                status = 404;
            else if (path == "/lib/control.siso")
                answer = Control(body);
            else if (Routes.TryGetValue(path, out var route))
                answer = route(ParseBody(body));
            else
                status = 404;
        }
        catch (FormatException)
        {
            status = 400;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            status = 500;
        }

        byte[] bytes = answer == null ? [] : Utf8.GetBytes(answer.ToJsonString(JsonOptions));
        context.Response.StatusCode = status;
        if (answer != null)
            context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    // Bodies that are not a JSON object, or fields of the wrong type, throw FormatException (400).
    static JsonObject ParseBody(string body)
    {
        try
        {
            return JsonNode.Parse(body) as JsonObject ?? throw new FormatException();
        }
        catch (JsonException)
        {
            throw new FormatException();
        }
    }

    // A missing or null field reads as an empty string.
    static string Str(JsonObject request, string name) => request[name] switch
    {
        null => "",
        JsonValue value when value.TryGetValue(out string? text) => text,
        _ => throw new FormatException(),
    };

    static int Int(JsonObject request, string name) =>
        request[name] is JsonValue value && value.TryGetValue(out int number) ? number : throw new FormatException();

    static JsonObject Result(bool result, string message) => new() { ["result"] = result, ["message"] = message };

    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    static JsonArray Load(string name)
    {
        string file = Path.Combine(stateFolder, name);
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file, Utf8))!.AsArray() : new JsonArray();
    }

    static void Save(string name, JsonArray list) =>
        File.WriteAllText(Path.Combine(stateFolder, name), list.ToJsonString(JsonOptions), Utf8);

    static JsonObject? FindMember(JsonObject request)
    {
        string id = Str(request, "id"), pw = Str(request, "pw");
        return Load("members.json").OfType<JsonObject>()
            .FirstOrDefault(member => (string?)member["id"] == id && (string?)member["pwd"] == pw);
    }

    // Ids and e-mails are unique regardless of letter case.
    static bool Used(string field, string value) =>
        Load("members.json").Any(member => string.Equals((string?)member?[field], value, StringComparison.OrdinalIgnoreCase));

    static JsonNode Member(JsonObject request)
    {
        JsonObject? member = FindMember(request);
        if (member == null)
            return new JsonObject { ["result"] = false };
        return new JsonObject
        {
            ["result"] = true,
            ["memcode"] = (string?)member["memcode"],
            ["startDate"] = "",
            ["endDate"] = "",
            ["isFirst"] = true,
        };
    }

    static JsonNode BankPay(JsonObject request)
    {
        var payment = new JsonObject
        {
            ["memcode"] = Str(request, "memcode"),
            ["months"] = Int(request, "months"),
            ["price"] = Int(request, "price"),
            ["date"] = Now(),
            ["state"] = "입금대기",
        };
        JsonArray payments = Load("payments.json");
        payments.Add(payment);
        Save("payments.json", payments);
        return Result(true, "입금 신청이 접수되었습니다. 입금이 확인되면 이용기간이 연장됩니다.");
    }

    static JsonNode Join(JsonObject request)
    {
        string[] names = ["id", "pwd", "pwdConfirm", "name", "phone", "email"];
        Dictionary<string, string> field = names.ToDictionary(name => name, name => Str(request, name));
        if (field.Values.Any(string.IsNullOrWhiteSpace))
            return Result(false, "입력하지 않은 항목이 있습니다.");
        if (Used("id", field["id"]))
            return Result(false, "이미 사용중인 아이디입니다.");
        if (Used("email", field["email"]))
            return Result(false, "이미 사용중인 이메일입니다.");
        if (field["pwd"] != field["pwdConfirm"])
            return Result(false, "비밀번호가 일치하지 않습니다.");

        JsonArray members = Load("members.json");
        int last = members.Select(member => int.TryParse(((string?)member?["memcode"])?.TrimStart('M'), out int n) ? n : 0)
            .DefaultIfEmpty(0).Max();
        members.Add(new JsonObject
        {
            ["memcode"] = $"M{last + 1:D5}",
            ["id"] = field["id"],
            ["pwd"] = field["pwd"],
            ["name"] = field["name"],
            ["phone"] = field["phone"],
            ["email"] = field["email"],
            ["joined"] = Now(),
        });
        Save("members.json", members);
        return Result(true, "회원가입이 완료되었습니다.");
    }

    // Only the id is told; the password never leaves the server.
    static JsonNode FindAccount(JsonObject request)
    {
        string name = Str(request, "name"), email = Str(request, "email");
        if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(email))
            return Result(false, "입력하지 않은 항목이 있습니다.");
        JsonNode? member = Load("members.json").FirstOrDefault(member => (string?)member?["name"] == name
            && string.Equals((string?)member?["email"], email, StringComparison.OrdinalIgnoreCase));
        return member == null
            ? Result(false, "일치하는 회원 정보가 없습니다.")
            : Result(true, $"회원님의 아이디는 {(string?)member["id"]} 입니다.");
    }

    static JsonNode CertPhone(JsonObject request)
    {
        string code = Random.Shared.Next(1_000_000).ToString("D6", CultureInfo.InvariantCulture);
        Console.WriteLine($"인증번호 {Str(request, "phone")}: {code}");
        return new JsonObject { ["code"] = code };
    }

    static JsonNode Rows(JsonObject request)
    {
        var row = new JsonObject
        {
            ["memcode"] = Str(request, "memcode"),
            ["site"] = Str(request, "site"),
            ["date"] = Now(),
            ["rows"] = Str(request, "rows"),
        };
        JsonArray rows = Load("rows.json");
        rows.Add(row);
        Save("rows.json", rows);
        return new JsonObject { ["result"] = true };
    }

    // The client url-encodes the keyword; the other form values are plain ASCII.
    static JsonNode Control(string body)
    {
        var form = new Dictionary<string, string>();
        foreach (string pair in body.Split('&'))
        {
            int equals = pair.IndexOf('=');
            if (equals > 0)
                form[pair[..equals]] = WebUtility.UrlDecode(pair[(equals + 1)..]);
        }
        if (form.GetValueOrDefault("dbControl") != "getMallOrderListCnt")
            return new JsonObject { ["result"] = "N" };

        string keyword = form.GetValueOrDefault("keyword", "").Trim();
        string datas = form.GetValueOrDefault("DATAS", "").Trim();
        string? day = null;
        if (DateTime.TryParse(datas, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
            || DateTime.TryParse(datas, CultureInfo.GetCultureInfo("ko-KR"), DateTimeStyles.None, out date))
            day = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        List<JsonNode> matches = operators.OfType<JsonNode>().Where(row =>
            (((string?)row["C"] ?? "").Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || ((string?)row["O"] ?? "").Contains(keyword, StringComparison.OrdinalIgnoreCase))
            && (datas == "" || (day != null && (string?)row["I"] == day))).ToList();
        if (matches.Count == 0)
            return new JsonObject { ["result"] = "N", ["maxpageno"] = "0", ["data"] = new JsonArray() };

        int pages = (matches.Count + PageSize - 1) / PageSize;
        if (!int.TryParse(form.GetValueOrDefault("pagenum"), out int page) || page < 1)
            page = 1;
        JsonNode?[] data = page > pages ? [] : matches.Skip((page - 1) * PageSize).Take(PageSize).Select(row => row.DeepClone()).ToArray();
        return new JsonObject
        {
            ["result"] = "Y",
            ["maxpageno"] = pages.ToString(CultureInfo.InvariantCulture),
            ["data"] = new JsonArray(data),
        };
    }
}
